using UnityEngine;

/// <summary>
/// Base of the fire points (FirePointPlayer, FirePointLaser, FirePointViewMode). The fields are
/// the fire pattern; an enemy's path copies them in from its FireEditor entries (same names).
/// </summary>
public class FireControl : MonoBehaviour
{
	public bool IsFire;//是否开火
	
	public GameObject bullet;//弹头子弹物体
	
	public bool FireFollow;//角度是否跟随自身旋转
	
	public Vector3 DistanceFire;//子弹生成位置偏移
	
	public float fireIntervalTime;//开火间隔
	
	public float angleAvSpeed;//旋转加速度
	
	public bool changeDirection;//每轮是否逆转
	
	public float angleStart;//起始角度
	
	public float distanceInterval;//弹头间距
	
	public float fireStartTime = 0.1f;//开火开始时间
	
	public float fireEndTime = 15f;//开火结束
	
	public float fireTime = 5f;//开火持续时间
	
	public float angleSpeed = 150f;//单次开火转速
	
	public float angleInterval = 30f;//弹头角度间隔
	
	public float fireCount = 3f;//单次开火弹头数量
	
	public float bulletIntervalTime = 0.2f;//弹头克隆间隔
	
	public float bulletSpeed = 15f;//弹头速度
	
	public float bulletAvSpeed;//弹头加速度
	
	public bool avByTime;//加速度是否限时
	
	public float bulletAvTime;//加速时间
	
	public bool bulletChangeDirection;//弹头是否变向
	
	public float changeTime = 0.5f;//弹头变向时间
	
	public bool changeToPlayer = true;//变向是否指向玩家
	
	public float changeSpeed;//变向后速度
	
	public float changeAvSpeed;//变向后加速度
	
	public float changeAngle;//变向角度
	
	public GameObject Spring;//枪口火花
	
	public virtual void Reset()
	{
	}
	
	public virtual void BeginFire()
	{
	}
	
	public virtual void EndFire()
	{
	}
	
	//子类在此生成子弹
	public virtual void FireBullet()
	{
	}
	
	/// <summary>
	/// Restarts the muzzle flash for the shot just fired.
	/// </summary>
	public void FireSpringStart()
	{
		if (Spring != null)
		{
			Spring.SetActive(false);
			Spring.SetActive(true);
		}
	}
	
	/// <summary>
	/// Takes a fire pattern from an enemy path's FireEditor.
	/// </summary>
	public void SetFireEditor(FireEditor f)
	{
		FireFollow = f.fireFollow;
		fireIntervalTime = f.fireIntervalTime;
		angleAvSpeed = f.angleAvSpeed;
		changeDirection = f.changeDirection;
		angleStart = f.angleStart;
		distanceInterval = f.distanceInterval;
		fireStartTime = f.fireStartTime;
		fireEndTime = f.fireEndTime;
		fireTime = f.fireTime;
		angleSpeed = f.angleSpeed;
		angleInterval = f.angleInterval;
		fireCount = f.fireCount;
		bulletIntervalTime = f.bulletIntervalTime;
		bulletSpeed = f.bulletSpeed;
		changeTime = f.changeTime;
		changeToPlayer = f.changeToPlayer;
		if (f.bullet != null)
		{
			bullet = f.bullet;
		}
		bulletAvSpeed = f.bulletAvSpeed;
		avByTime = f.avByTime;
		bulletAvTime = f.bulletAvTime;
		bulletChangeDirection = f.bulletChangeDirection;
		changeSpeed = f.changeSpeed;
		changeAvSpeed = f.changeAvSpeed;
		changeAngle = f.changeAngle;
		IsFire = f.isfire;
		Reset();
		if (IsFire)
		{
			BeginFire();
		}
		else
		{
			EndFire();
		}
	}
}
