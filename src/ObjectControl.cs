using UnityEngine;

/// <summary>
/// Base of every combat object that SystemControl tests for collisions: hit points, the damage it
/// deals, its hit state and its collision half-extents on the x/z plane.
/// </summary>
public abstract class ObjectControl : MonoBehaviour
{
	public float HealthPoint;
	
	public float AttackPower;//碰撞时给对方的伤害
	
	public BodyStatus status = BodyStatus.canBeHit;
	
	public float x_collition;//碰撞盒半宽
	
	public float z_collition;//碰撞盒半高
	
	//多边形碰撞
	public Polygon poly;
	
	public bool UpdatePoly;
	
	//被对方撞到
	public virtual void InCollision(ObjectControl other)
	{
	}
	
	//血量检查，死亡返回-1
	public virtual int CheckHealthPoint()
	{
		return 0;
	}
	
	//离开场景
	public virtual void AutoDestroy()
	{
	}
	
	//被消灭
	public virtual void GetDestroy()
	{
	}
	
	//从对象池取出后重设
	public virtual void Reset()
	{
	}
}
