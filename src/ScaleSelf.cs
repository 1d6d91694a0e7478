/*
 * Tweens local scale from StartScale to EndScale over timeUp seconds after updelayTime, and with
 * BigHide set deactivates the object once grown. Setting notActive starts the reverse: after
 * downdelayTime it shrinks toward StartScale over timeDown, then deactivates. Reset recomputes
 * per-axis speeds and reloads the timers. It runs on Start and before each self-deactivation, so
 * the next activation replays from the start. Axes with their Scale flag off keep the transform's
 * value.
 */
using UnityEngine;

public class ScaleSelf : MonoBehaviour {
	private Vector3 speedUp;
	private Vector3 speedDown;
	private Vector3 Scale;
	public bool notActive = false;
	public bool BigHide =false;
	private float timeBig = 0;
	private float timeSmall = 0;
	public float updelayTime = 0;
	public float downdelayTime = 0;
	private float BigdelayTime = 0;
	private float SmalldelayTime = 0;
	
	public Vector3 StartScale = new Vector3(1,1,1);
	public Vector3 EndScale = new Vector3(1,1,1);
	
	public bool ScaleX = true;
	public bool ScaleY = true;
	public bool ScaleZ = true;
	
	public float timeUp = 0.01f;
	public float timeDown = 0.01f;
	
	public bool SmallHide = true;
	
	
	// Use this for initialization
	void Start () {
		Reset();
	}
	
	// Update is called once per frame
	void Update () {
		if(timeBig > 0)
		{
            BigdelayTime -= Time.deltaTime;
            // Returning here also skips the shrink branch until the grow delay has passed.
            if (BigdelayTime > 0)
            {
                return;
            }

            // The last step uses the remaining timeBig instead of the frame time, so the scale
            // lands on EndScale. For example, with 0.01 s left and a 0.016 s frame, the step adds
            // only speedUp×0.01.
            if (timeBig > Time.deltaTime)
            {
                Scale.x += speedUp.x * Time.deltaTime;
                Scale.y += speedUp.y * Time.deltaTime;
                Scale.z += speedUp.z * Time.deltaTime;
            }
            else
            {
                Scale.x += speedUp.x * timeBig;
                Scale.y += speedUp.y * timeBig;
                Scale.z += speedUp.z * timeBig;
            }
            timeBig = timeBig - Time.deltaTime;
			// Disabled axes are overwritten with the current transform value, so only enabled axes
			// change.
			if(!ScaleX)
			{
				Scale.x = this.transform.localScale.x;
			}
			if(!ScaleY)
			{
				Scale.y = this.transform.localScale.y;
			}
			if(!ScaleZ)
			{
				Scale.z = this.transform.localScale.z;
			}
			this.transform.localScale = Scale;
		}else
		if(BigHide)
		{
			if(this.gameObject.activeSelf)
			{
				Reset();
				this.gameObject.SetActive(false);	
			}
		}
		// This is not an else branch, so once the grow delay has passed, a shrink can step in the
		// same frames as growth.
		if(notActive)
		{
			if(timeSmall > 0)
			{
              SmalldelayTime -= Time.deltaTime;
                if (SmalldelayTime > 0)
                {
                    return;
                }
                if (timeSmall > Time.deltaTime)
                {
                    Scale.x += speedDown.x * Time.deltaTime;
                    Scale.y += speedDown.y * Time.deltaTime;
                    Scale.z += speedDown.z * Time.deltaTime;
                }
                else
                {
                    Scale.x += speedDown.x * timeSmall;
                    Scale.y += speedDown.y * timeSmall;
                    Scale.z += speedDown.z * timeSmall;
                }
                timeSmall = timeSmall - Time.deltaTime;
				if(!ScaleX)
				{
					Scale.x = this.transform.localScale.x;
				}
				if(!ScaleY)
				{
					Scale.y = this.transform.localScale.y;
				}
				if(!ScaleZ)
				{
					Scale.z = this.transform.localScale.z;
				}
				this.transform.localScale = Scale;
			}else
			{
				// Reset restores StartScale and the timers before deactivation, so the next
				// activation grows again from the start.
				Reset();
				this.gameObject.SetActive(false);	
			}		
		}
	}
	/// <summary>
	/// Each speed is distance over duration: StartScale (1,1,1) to EndScale (2,2,2) with timeUp 0.5
	/// gives speedUp of 2 per second on each axis.
	/// </summary>
	public void Reset(){
		timeBig = timeUp;
		timeSmall = timeDown;
        notActive = false;
        BigdelayTime = updelayTime;
        SmalldelayTime = downdelayTime;
        // A zero timeUp jumps straight to EndScale without dividing; timeBig is then 0, so the
        // grow branch never runs.
        if (timeUp == 0)
		{
			Scale = EndScale;
		}else
		{
			Scale = StartScale;
			speedUp.x = (EndScale.x - StartScale.x)/timeBig;
			speedUp.y = (EndScale.y - StartScale.y)/timeBig;
			speedUp.z = (EndScale.z - StartScale.z)/timeBig;
		}
		
		// A zero timeDown leaves speedDown unchanged; timeSmall is then 0, so setting notActive
		// deactivates at once.
		if(timeDown == 0)
		{
		}else
		{
			speedDown.x = (StartScale.x - EndScale.x)/timeSmall;
			speedDown.y = (StartScale.y - EndScale.y)/timeSmall;
			speedDown.z = (StartScale.z - EndScale.z)/timeSmall;
		}
		
		if(!ScaleX)
		{
			Scale.x = this.transform.localScale.x;
		}
		if(!ScaleY)
		{
			Scale.y = this.transform.localScale.y;
		}
		if(!ScaleZ)
		{
			Scale.z = this.transform.localScale.z;
		}
		
		this.transform.localScale = Scale;
	}
}
