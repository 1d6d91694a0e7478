using UnityEngine;

/// <summary>
/// The end points of the fighter's beam. Point 0 follows the fighter, point 3 is moved by
/// SystemControl onto the aimed enemy (EnemyBeHit), and AimEnemy is set while it has one.
/// </summary>
public class Bezil : MonoBehaviour
{
	public Vector3[] BezierPoints = new Vector3[4];
	
	public float attackRange = 30;//左右攻击范围
	
	public bool FollowEnemy;//终点是否平滑追踪敌人
	
	[HideInInspector]
	public bool AimEnemy;
	
	[HideInInspector]
	public EnemyControl EnemyBeHit;
	
	public float prepareTime;//锁定后开始伤害前的时间
	
	void LateUpdate()
	{
		BezierPoints[0] = transform.position;
	}
}
