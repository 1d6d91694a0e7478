/*
 * Swings the object around a world point and axis. It turns forward at speed degrees per second
 * while the counter is below time, back until the counter reaches 2×time, and then the counter
 * resets to 0.
 */
using UnityEngine;

public class RotateAroundAnimation : MonoBehaviour {
    public Vector3 RotateAroundBy;
    public Vector3 RotateAxis;
    public float speed;
    public float time;
    private float currenttime;
	// Use this for initialization
	void Start () {
        // The counter starts at 2: with time 3, the first forward swing lasts only 1 s, the
        // backward swing 3 s, and later forward swings 3 s.
        currenttime = 2;
    }

    // Update is called once per frame
    void Update()
    {
        if (currenttime < time)
        {
            gameObject.transform.RotateAround(RotateAroundBy, RotateAxis, speed * Time.deltaTime);
            currenttime += Time.deltaTime;
        }
        else if (currenttime < (time * 2))
        {
            gameObject.transform.RotateAround(RotateAroundBy, RotateAxis, -speed * Time.deltaTime);
            currenttime += Time.deltaTime;
        }
        else
        {
            currenttime = 0;
        }
    }
}
