/*
 * Holds a start time and a target enemy; Update returns at once when there is no target.
 */
using UnityEngine;

public class FollowBulletControl : MonoBehaviour 
{
	public float startTime;
	
	public EnemyControl targetEnemy;
	
	void Start()
	{

	}
	void Update()
	{
		if(targetEnemy == null)
		{
			return;
		}
	}
}
