/*
 * Picks a horizontal scale for this object from the current resolution's height-to-width ratio
 * when enabled, leaving y and z at 1.
 */
using UnityEngine;

public class WarningSpriteStretch : MonoBehaviour 
{
	void OnEnable () 
	{
        float ratio = (float)Screen.currentResolution.height / Screen.currentResolution.width;
        Debug.Log(Screen.height + "," + Screen.width + "ratio" + ratio);
        // Example: 1920 by 1080 gives about 1.778, inside the 1.77 to 1.78 band, so x stays 1. A
        // landscape 1080 by 1920 gives 0.5625, so x becomes 1.35.
        if ( ratio < 1.499f)
        {
            transform.localScale = new Vector3(1.350f, 1, 1);
        }
        else if (ratio >= 1.499f && ratio < 1.6f)
		{
			transform.localScale = new Vector3(1.200f,1,1);			
		}
        else if (ratio >= 1.6f && ratio < 1.68f)
		{
			transform.localScale = new Vector3(1.070f,1,1);
		}
		else if (ratio >= 1.68f & ratio < 1.77f)
		{
			transform.localScale = new Vector3(1.05f,1,1);
		}
		else if (ratio >= 1.77f && ratio < 1.78f)
		{
			transform.localScale = new Vector3(1,1,1);
		}
		else if (ratio >= 1.78f)
		{
			transform.localScale = new Vector3(0.900f,1,1);
		}
        else
            transform.localScale = new Vector3(1, 1, 1);
	}
}
