using UnityEngine;

/// <summary>
/// Drifts a prop in a random flat direction; Reset draws a new direction for its next spawn.
/// </summary>
public class MoveRandom : MonoBehaviour
{
	public float Speed = 5;
	
	private Vector3 direction;
	
	void OnEnable()
	{
		if (direction == Vector3.zero)
		{
			Reset();
		}
	}
	
	void Update()
	{
		transform.position += direction * Speed * Time.deltaTime;
	}
	
	public void Reset()
	{
		float angle = Random.Range(0f, 2 * Mathf.PI);
		direction = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
	}
}
