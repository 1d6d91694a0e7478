/*
 * Spins the object about its local y axis at angleSpeed degrees per second, keeping its local x
 * and z angles.
 */
using UnityEngine;

public class PlayerLaserSpring : MonoBehaviour 
{
	public float angleSpeed;
	
	private float angle_y;
	
	void Update()
	{
		angle_y = transform.localEulerAngles.y;
		angle_y = angle_y + angleSpeed*Time.deltaTime;
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,angle_y,transform.localEulerAngles.z);
	}
}
