/*
 * Fades the object's material alpha up and down between 80 and 225 (out of 255) for FlickerTime
 * seconds, then hides it again. Awake publishes the component as Instance and deactivates the
 * object, so other code must activate it to start a flicker.
 */
using UnityEngine;

public class ArrowBoss : MonoBehaviour {
	public static ArrowBoss Instance;

    public  float   colorAlf;
    public  float v_alf = 255f;
	public  float   timeInterval;
    public float FlickerTime = 3;
	public	bool	flicker = true;

	// Use this for initialization
	void Awake ()
	{
		Instance = this;
		gameObject.SetActive(false);
	}
	void Start ()
    {
		timeInterval = FlickerTime;
    }
	
	// Update is called once per frame
	void Update () {
		if(flicker)
		{
	        timeInterval -= Time.deltaTime;
			colorAlf += v_alf*Time.deltaTime;
			// Reversing v_alf at either bound makes the alpha bounce: at 255 per second, one sweep
			// from 80 to 225 takes about 0.57 s.
			if(colorAlf >= 225)
			{
				v_alf = -v_alf;
				colorAlf = 225;
			}else
			if(colorAlf <= 80)
			{
				v_alf = -v_alf;
				colorAlf = 80;
			}
			Color color = gameObject.renderer.material.GetColor("_Color");
	        color.a = colorAlf / 255.0f;
	        gameObject.renderer.material.SetColor("_Color", color);
			if(timeInterval <= 0)
			{
		        // The timer is reloaded before hiding, so the next activation flickers for a full
		        // FlickerTime.
		        timeInterval =FlickerTime;
				gameObject.SetActive(false);
			}
		}
	}
}
