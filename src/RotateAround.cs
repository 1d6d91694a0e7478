using UnityEngine;

public class RotateAround : MonoBehaviour {


    public GameObject RotateAroundBy;
    public Vector3 RotateAxis;
    public float speed;
    public float Angle;

    float currentAngle;

    void Start()
    {
        currentAngle = 0;
    }
    void Update()
    {
        // The first Angle seconds turn forward and the next Angle seconds turn back. currentAngle
        // counts seconds, not degrees, so the sweep is speed times Angle degrees.
        if (currentAngle < Angle)
        {
            transform.RotateAround(RotateAroundBy.transform.position, RotateAxis, speed * Time.deltaTime);
            currentAngle += Time.deltaTime;
        }
        else if (currentAngle < Angle * 2)
        {
            transform.RotateAround(RotateAroundBy.transform.position, RotateAxis, -speed * Time.deltaTime);
            currentAngle += Time.deltaTime;
        }
        else
        {
            // Resetting here costs one frame with no rotation at the end of each cycle.
            currentAngle = 0;
        }

    }
}
