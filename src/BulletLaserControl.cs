using UnityEngine;

/// <summary>
/// A laser beam in SystemControl.LaserAll. SystemControl shortens LaserLength to the first target
/// and deals AttackPowerSecond per second; the beam itself takes no damage.
/// </summary>
public class BulletLaserControl : ObjectControl
{
	public float AttackPowerSecond;//每秒伤害
	
	[HideInInspector]
	public float LaserLength;//当前光束长度
	
	public GameObject LaserBg;//光束
	
	public GameObject Spark;//击中火花
	
	public GameObject Spring;//枪口
	
	//光束恢复到碰撞盒全长
	public override void Reset()
	{
		LaserLength = z_collition * 2;
		AttackPower = 0;
	}
}
