/*
 * On Start, multiplies the chosen scale axes of each listed object by screen width over 480, never
 * shrinking them, then stops the player's InputControl from moving. After that, any frame with
 * time stopped or the game in the paused state calls the game UI's GameContinue.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScaleForScreen : MonoBehaviour {
	public List<GameObject>	scaleBody = new List<GameObject>();
	public	bool scaleX = false;
	public	bool scaleY = false;
	public	bool scaleZ = false;	
	
	// Use this for initialization
	void Start () {
		float i_scale;
		// A 720 px wide screen gives 1.5; a 320 px screen gives about 0.67, which is clamped to 1.
		i_scale = Screen.width/480.0f;
		if( i_scale < 1.0f )
		{
			i_scale = 1.0f;
		}
		Vector3 v_scale;
		for ( int i = 0 ; i < scaleBody.Count ; i++ )
		{
			v_scale = scaleBody[i].transform.localScale;
			if ( scaleX ) 
			{
				v_scale.x = v_scale.x * i_scale;
			}
			
			if ( scaleY ) 
			{
				v_scale.y = v_scale.y * i_scale;
			}
			
			if ( scaleZ ) 
			{
				v_scale.z = v_scale.z * i_scale;
			}
			
			scaleBody[i].transform.localScale = v_scale;
		}
        SystemControl.instance.Player.GetComponent<InputControl>().canMove=false;
    }
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so a pause is undone on the next frame while this component is active.
        if (Time.timeScale == 0 || SystemControl.instance.CurrentState == GameState.GamePause)
        {
            SystemControl.instance.mGameUIControl.GameContinue();
        }
	}
}
