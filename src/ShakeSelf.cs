/*
 * Once delayTime has passed after enabling, starts a single iTween position shake of shakeRange
 * lasting shakeTime seconds, then disables itself. Re-enabling restarts the delay.
 */
using UnityEngine;

public class ShakeSelf : MonoBehaviour {
	
	public float delayTime;
	public float shakeTime;
	public	Vector3	shakeRange;

	private	float  LocalDelayTime;
	private	float  LocalShakeTime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		LocalDelayTime -= Time.deltaTime;
		if(LocalDelayTime <= 0)
		{
			iTween.ShakePosition(gameObject, shakeRange, LocalShakeTime);
			// Disabling stops a new shake from being started on every later frame.
			gameObject.GetComponent<ShakeSelf>().enabled=false;
		}
	}
	
	void OnEnable(){
		LocalDelayTime = delayTime;
		LocalShakeTime = shakeTime;
	}
}
