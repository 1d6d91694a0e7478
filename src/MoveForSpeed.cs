using UnityEngine;

/// <summary>
/// Moves its object by Speed (units per second), which changes by SpeedAv every second.
/// </summary>
public class MoveForSpeed : MonoBehaviour
{
	public Vector3 Speed;
	
	public Vector3 SpeedAv;//加速度
	
	void Update()
	{
		transform.position += Speed * Time.deltaTime;
		Speed += SpeedAv * Time.deltaTime;
	}
}
