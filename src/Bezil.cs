using UnityEngine;

/// <summary>
/// The cubic Bezier curve of the fighter's beam. Point 0 follows the fighter, point 3 is moved by
/// SystemControl onto the aimed enemy (EnemyBeHit); points 1 and 2 bend the curve so it leaves
/// the fighter straight ahead. The beam shows while AimEnemy is set.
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
	
	public GameObject Beam;//光束
	
	void LateUpdate()
	{
		BezierPoints[0] = transform.position;
		float length = BezierPoints[3].z - BezierPoints[0].z;
		BezierPoints[1] = BezierPoints[0] + new Vector3(0, 0, length / 2);
		BezierPoints[2] = new Vector3(BezierPoints[3].x, BezierPoints[3].y, BezierPoints[0].z + length * 3 / 4);
		if (Beam != null && Beam.activeSelf != AimEnemy)
		{
			Beam.SetActive(AimEnemy);
		}
	}
}
