/*
 * Points a legacy particle emitter's world velocity along the object's facing. Whenever the Euler
 * angles change, pitch and yaw are turned into a direction of length mBeeLineSpeed.
 */
using UnityEngine;

public class FlameThrower : MonoBehaviour {
	public float mBeeLineSpeed;
	
	private ParticleEmitter mEmitter;
	
	private Vector3 mFlameSpeed;
	private Vector3 angleSelf;
	private float radianX;
	private float radianY;
	
	void Awake(){
		mEmitter = this.gameObject.GetComponent<ParticleEmitter>();
		// angleSelf is still zero here, so the first velocity points along +z until Update sees
		// the real rotation.
		FlameSpeedChange();
	}
	// Update is called once per frame
	void Update () {	
		if (angleSelf != this.transform.eulerAngles){
			angleSelf = this.transform.eulerAngles;
			FlameSpeedChange();	
		}
	}
	
	void FlameSpeedChange()
	{
		radianX = angleSelf.x/180.0f*Mathf.PI;
		radianY = angleSelf.y/180.0f*Mathf.PI;
		
		// Pitch 0 and yaw 90 give (speed, 0, 0), while pitch 90 gives (0, −speed, 0). Roll is
		// ignored.
		mFlameSpeed.x = mBeeLineSpeed*Mathf.Cos(radianX)*Mathf.Sin(radianY);
		mFlameSpeed.y = -mBeeLineSpeed*Mathf.Sin(radianX);
		mFlameSpeed.z = mBeeLineSpeed*Mathf.Cos(radianX)*Mathf.Cos(radianY);
		
		mEmitter.worldVelocity = mFlameSpeed;
		
	}
}
