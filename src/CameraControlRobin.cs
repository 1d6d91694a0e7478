/*
 * Shifts the object's z by positionZ once at Start, then moves it forward along world z at speed
 * units per second.
 */
using UnityEngine;
/// <summary>
/// 相机控制 
/// </summary>
public class CameraControlRobin : MonoBehaviour 
{
	public float positionZ;//摄像机初始位置偏移
	
	public float speed;//速度
	
	private Vector3 mPosition;
	
	void Start()
	{
		mPosition = transform.position;
		mPosition.z += positionZ;
		transform.position = mPosition;
	}
	
	void Update()
	{
		mPosition = transform.position;
		mPosition.z += speed*Time.deltaTime;
		transform.position = mPosition;
	}
}
