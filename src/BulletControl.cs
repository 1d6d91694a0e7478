using UnityEngine;

/// <summary>
/// A bullet or rocket in play. It moves as ViewModeBullet does (same fields); in addition it
/// enters SystemControl's collision lists when it is (re)set, and when it is destroyed it leaves
/// them and goes back to the pool.
/// </summary>
public class BulletControl : ViewModeBullet
{
	public override void Reset()
	{
		base.Reset();
		//SystemControl出屏回收时关掉了脚本
		enabled = true;
		//敌人的子弹由发射点生成，自己加入碰撞检测
		if (RocketEnemy)
		{
			if (!SystemControl.instance.EnemyRockets.Contains(this))
			{
				SystemControl.instance.EnemyRockets.Add(this);
			}
		}
		else if (!SystemControl.instance.EnemyBullets.Contains(this))
		{
			SystemControl.instance.EnemyBullets.Add(this);
		}
		//跟随父节点的子弹
		for (int i = 0; i < bulletSonControls.Count; i++)
		{
			bulletSonControls[i].Reset();
		}
	}
	
	public override void GetDestroy()
	{
		SystemControl.instance.EnemyBullets.Remove(this);
		SystemControl.instance.EnemyRockets.Remove(this);
		if (moveFromFather)
		{
			gameObject.SetActive(false);
		}
		else
		{
			SystemControl.DestroyObject(gameObject);
		}
	}
}
