using UnityEngine;

/// <summary>
/// Spins the object about the enabled axes at per-axis speeds in degrees per second, in world or
/// local space, after delayTime. Each axis can reverse direction periodically and stop once its end
/// timer runs out. Speeds can be randomised on enable. OnEnable reloads every timer so reuse starts
/// fresh, and startRotate gates everything.
/// </summary>
public class RotationSelf : MonoBehaviour {
    public bool startRotate = true;
    public float delayTime;
	public bool m_bWorldSpace = false;
	public bool x = false;
	public float speed_angle_x = 1;
	public bool y = false;
	public float speed_angle_y = 1;
	public bool z = false;
	public float speed_angle_z = 1;

	public bool fliphX = false;
	public bool fliphY = false;
	public bool fliphZ = false;
	/// <summary>
	/// fliphTime is the period between reversals per axis, and StartTime is the time until the
	/// first reversal.
	/// </summary>
	public Vector3 fliphTime = Vector3.zero;
	public Vector3 StartTime = Vector3.zero;
	
	public bool EndRotate = false;
	public Vector3 EndTime = Vector3.zero;  
	
	/// <summary>
	/// When nonzero, each enable draws every speed from 0 to RandomAngle, overwriting the Inspector
	/// speeds.
	/// </summary>
	public float RandomAngle = 0;
	
    private float angle_z = 0;
    private float angle_x = 0;
    private float angle_y = 0;
	
	private Vector3 LocalFliphTime = Vector3.zero;
	
	private float LocalDelayTime ;
	private Vector3 LocalEndTime;
	// Use this for initialization
	void Start () {
		LocalFliphTime = StartTime;
		LocalDelayTime = delayTime;
		LocalEndTime = EndTime;
	}
	
	// Update is called once per frame
	void Update () {
        if (!startRotate)
        {
            return;
        }
		// While the delay counts down, nothing rotates and the flip and end timers do not advance.
		if(LocalDelayTime >0)
		{
			LocalDelayTime -= Time.deltaTime;
		}else {

            if (EndRotate)
            {
                // All three end timers fall together; an axis stops once its timer drops below 0.
                // For example, EndTime.z 2 stops z spin 2 s after the delay. With EndRotate off,
                // the timers stay at EndTime, so a negative component blocks that axis entirely.
                LocalEndTime -= new Vector3(Time.deltaTime, Time.deltaTime, Time.deltaTime);
            }
            if (z && LocalEndTime.z >= 0)
            {
                transform.Rotate(Time.deltaTime * 0, Time.deltaTime * 0, Time.deltaTime * speed_angle_z, m_bWorldSpace ? Space.World : Space.Self);
            }
            if (x && LocalEndTime.x >= 0)
            {
                transform.Rotate(Time.deltaTime * speed_angle_x, Time.deltaTime * 0, Time.deltaTime * 0, m_bWorldSpace ? Space.World : Space.Self);
            }
            if (y && LocalEndTime.y >= 0)
            {
                transform.Rotate(Time.deltaTime * 0, Time.deltaTime * speed_angle_y, Time.deltaTime * 0, m_bWorldSpace ? Space.World : Space.Self);
            }

            if (fliphX)
            {
                LocalFliphTime.x -= Time.deltaTime;

                // On expiry the speed is negated and the timer reloads from fliphTime. For
                // example, StartTime.x 1 and fliphTime.x 2 reverse at 1 s and then every 2 s. This
                // also runs when the axis is not rotating.
                if (LocalFliphTime.x <= 0)
                {
                    speed_angle_x = -speed_angle_x;
                    LocalFliphTime.x = fliphTime.x;
                }
            }

            if (fliphY)
            {
                LocalFliphTime.y -= Time.deltaTime;
                if (LocalFliphTime.y <= 0)
                {
                    speed_angle_y = -speed_angle_y;
                    LocalFliphTime.y = fliphTime.y;
                }
            }
            if (fliphZ)
            {
                LocalFliphTime.z -= Time.deltaTime;

                if (LocalFliphTime.z <= 0)
                {
                    speed_angle_z = -speed_angle_z;
                    LocalFliphTime.z = fliphTime.z;
                }
            }
        }
		
	}
	
	void OnEnable(){
        LocalFliphTime = StartTime;
        LocalDelayTime = delayTime;
        LocalEndTime = EndTime;
        if(RandomAngle != 0)
		{
			speed_angle_x = Random.Range(0, RandomAngle);
			speed_angle_y = Random.Range(0, RandomAngle);
			speed_angle_z = Random.Range(0, RandomAngle);
		}		
	}
}
