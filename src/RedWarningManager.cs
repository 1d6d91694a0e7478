/*
 * Pulses the red warning sprites while the player's health is at or below PlayerHpValueThreshold
 * and hides them otherwise, writing one shared alpha to all of them each frame.
 */
using UnityEngine;

public class RedWarningManager : MonoBehaviour {

	public UISprite [] RedWarnings;
	public float PlayerHpValueThreshold;

	private int step;
	private float currentAlpha;
	private float time;
	private float speed=1;
	private float speeda = 0.1f;
	private PlayerControl player;
	private bool show;

	// Use this for initialization
	void Start () {
		foreach (var item in RedWarnings) {
			item.gameObject.SetActive(false);
		}
		show =false;
		player = SystemControl.instance.Player.GetComponent<PlayerControl>();
	}
	
	// Update is called once per frame
	void Update () {
		// The show flag makes activation and deactivation happen once per change instead of every
		// frame.
		if(player.HealthPoint>PlayerHpValueThreshold){
			if(show){
			foreach (var item in RedWarnings) {
				item.gameObject.SetActive(false);
			
			}
				show = false;
			}
			return;
		}
		else{
			if(!show){
			foreach (var item in RedWarnings) {
				item.gameObject.SetActive(true);
					show = true;
			
			}
		}
		}
		// Cycle: step 0 fades in with speed growing 0.1 per frame, step 1 waits on time, step 2
		// fades out with speed shrinking 0.12 per frame but not below 1, then resets.
		if(step==0){
			currentAlpha+=Time.smoothDeltaTime*speed;
			if(currentAlpha>1.0f){
				currentAlpha=1;
				step=1;
			}
			speed+=speeda;
		}
		else if(step==1){
			time-=Time.smoothDeltaTime;
			if(time<0){
				step=2;
			}
		}
		else if(step==2){
			currentAlpha-=Time.smoothDeltaTime*speed;
			if(currentAlpha<=0.01f){
				currentAlpha=0;
				step=0;
				speed=1;
			}
			speed-=speeda*1.2f;
			if(speed<1.0f){
				speed=1;
			}
		}
		foreach(var r in RedWarnings){
		SetSpriteAlpha(r,currentAlpha);}
	}
	private void SetSpriteAlpha(UISprite sprite,float alphaValue){
		Color c = sprite.color;
		if(c.a!=alphaValue){
			c.a = alphaValue;
			sprite.color = c;
		}
		
		
	}
}
