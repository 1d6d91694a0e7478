using UnityEngine;

public class RotateAround : MonoBehaviour {


    public GameObject RotateAroundBy;
    public Vector3 RotateAxis;
    public float speed;
    public float Angle;

    float currentTime;

    void Start()
    {
        currentTime = 0;
    }
    void Update()
    {
        // The first Angle seconds turn forward and the next Angle seconds turn back; Angle is a
        // time, not degrees, so the sweep is speed times Angle degrees.
        if (currentTime < Angle)
        {
            transform.RotateAround(RotateAroundBy.transform.position, RotateAxis, speed * Time.deltaTime);
            currentTime += Time.deltaTime;
        }
        else if (currentTime < Angle * 2)
        {
            transform.RotateAround(RotateAroundBy.transform.position, RotateAxis, -speed * Time.deltaTime);
            currentTime += Time.deltaTime;
        }
        else
        {
            // Resetting here costs one frame with no rotation at the end of each cycle.
            currentTime = 0;
        }

    }
}
