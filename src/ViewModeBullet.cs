/// <summary>
/// ViewModeBullet 子弹控制类
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// In FixedUpdate, moves forward at a speed with optional acceleration. In LateUpdate, it can turn
/// once toward the player or a fixed angle, run a homing-rocket phase, fade its trail before
/// destroying itself and update its smoke. Reset loads CurrentSpeed, CurrentASpeed and the timers
/// from the Inspector values.
/// </summary>
public class ViewModeBullet : ObjectControl
{
	[HideInInspector]
	public const float PI = 3.14f;
	
	public ParticleEmitter sfx;//子弹尾气
	
	public GameObject SfxObject;//播放子弹音效对象
	
	protected Vector3 ScreenPosition;
	
	public float speed;//速度
	
	public float av_speed;//加速度
	
	public bool avByTime;
	
	public float avTime;
	
	public float angle;//角度
	
	public  float changeTime = 0.5f;//子弹转向时间
	
	public  bool changeToPlayer = true;//转向是否对应玩家
	
	//变向所需要变化的速度
	private float CurrentSpeed;
	
	/// <summary>
	/// Acceleration added to CurrentSpeed on each Move step; FollowEnemy restores it to av_speed
	/// while steering.
	/// </summary>
	private float CurrentASpeed;
	
	public  bool changeDirection;//是否变向
	
	public  float changeSpeed;
	
	public  float changeAvSpeed;
	
	public  float changeAngle;
	
	public  List<BulletControl> bulletSonControls = new List<BulletControl>();//父节点储存子弹控制器
	
	public bool followRoket;//是否炸弹类，出去时候上天，然后跟随敌人
	
	public bool RocketEnemy;//敌人的火箭弹
	
	public bool moveFromFather;//子弹是不是跟随父节点，用于跟随子弹飞
	
	public bool trailBullet;//子弹是不是tuowei子弹，用于变向
	
	public TrailRenderer trailRenderer;
	
	public GameObject bulletFog;
	
	public  float prepareTime = 0.2f;//炸弹准备时间
	
	public  float prepareSpeed = 10;//上天的速度
	
	public  float followTime=2;//跟踪敌人时间
	
	public  float followAngle = 9f;//跟踪敌人的偏移角度/s
	
	protected float bulletTime;
	
	protected ObjectControl targetEnemy;
	
	protected float RocketPrepareTime;
	
	protected float bulletFollowTime;
	
	protected bool SpeedChange;
	
	protected GameObject player;//用于变向计算与player的距离
	
	/// <summary>
	/// Static, so every bullet shares the fixed step written by the latest Start.
	/// </summary>
	protected static float StepTime;
	
	private BodyStatus localStatus ;
	
	private float trailRendererTime;
	
	[HideInInspector]
	public bool trailToDie;
	
	//小小的计算
	private Vector3 m_rotation=Vector3.zero;
	private Vector3 m_rotateV=Vector3.zero;
	protected Vector3 position;
	protected float time = 0;
	protected static float squarttime;
	private int count = 0;
	private bool TargetIsTank;//target是不是坦克
	
	void Start()
	{
		player = SystemControl.instance.Player;
		StepTime = Time.fixedDeltaTime;
		squarttime = 0.5f * StepTime * StepTime;
		// Keeps the status the bullet had at Start.
		localStatus = status;
       	if (trailBullet)
       	{
			trailRendererTime = trailRenderer.time;
			// Spin rates for the prepare phase: pitch turns -180 degrees over prepareTime (-900
			// degrees per second for 0.2 s), and yaw turns 160 to 199 degrees per second with a
			// random sign, since Random.Range(0,2) gives 0 or 1.
			m_rotateV.x = -180/prepareTime;
			m_rotateV.y = (UnityEngine.Random.Range(0,2)*2 - 1)*UnityEngine.Random.Range(160,200);
		}
		// Applies the yaw from angle and clears the roll.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,angle,0);
	}
	
	void  LateUpdate() 
	{
		//变向处理
		if(null == player)return;
		// After the turn bulletTime becomes 1000, above the 100 gate, so each Reset allows only
		// one turn.
		if(changeDirection && player && bulletTime <=100)
		{
			bulletTime =  bulletTime - Time.deltaTime;
            if (bulletTime <= 0)
			{
				ChangeAngle();
				bulletTime = 1000;
			}
       	}
        //跟踪导弹，左右震荡
        if(followRoket)
        {
        	if(trailBullet && RocketPrepareTime >= 0)
        	{
				float t_time = 0;
				// Clamping the last step to the time left makes the total spin equal the rate
				// times prepareTime.
				if(RocketPrepareTime > Time.deltaTime)t_time = Time.deltaTime;
				else t_time = RocketPrepareTime;
				transform.Rotate(m_rotateV.x*t_time,m_rotateV.y*t_time,0);
        	}
        	else
        	if(RocketPrepareTime <= 0 && !SpeedChange)
        	{
				CurrentSpeed = speed;
				CurrentASpeed = av_speed;
				SpeedChange = true;
			}
			else
			if(RocketPrepareTime <= 0)
			{
				// Once followTime runs out the target is still updated, but the rocket no longer
				// turns.
				bulletFollowTime = bulletFollowTime - Time.deltaTime;
				GetEnemy();
				if(bulletFollowTime >= 0)
					FollowEnemy();
			}
			RocketPrepareTime = RocketPrepareTime - Time.deltaTime;
        }
 
       	//油墨擦除
        if (trailToDie)
        {
			// The trail shrinks by 1/1.5 of elapsed time, so a 0.6 s trail fades in about 0.9 s.
			trailRenderer.time -= Time.deltaTime/1.5f;
			if (trailRenderer.time <= 0.01f)
			{
				// Restores the Inspector trail time before destroying, so a reused object starts
				// with a full trail.
				trailRenderer.time = trailRendererTime;
				SystemControl.DestroyObject(gameObject);
			}
        }
        
        //炮弹烟雾
        if(bulletFog != null && bulletFog.GetComponent<ParticleEmit>() != null)
        {
        	// The smoke emitter is updated from here rather than by Unity.
        	bulletFog.GetComponent<ParticleEmit>().Update();
        }
	}
	
	void FixedUpdate()
	{
		// No movement while the bullet follows its parent or while its trail fades.
		if(!moveFromFather && !trailToDie)
		{
			Move();
		}
	}

	//碰撞函数
	public override void  InCollision(ObjectControl other)
	{
		// A bullet in the notBeHit status takes no damage.
		if (status == BodyStatus.notBeHit)
		{
			return;
		}
		HealthPoint -= other.AttackPower;
	}
	
	public void AttackInCollision(float attackPower)
	{
		if (status == BodyStatus.notBeHit)
		{
			return;
		}
		HealthPoint -= attackPower;
	}
	//协调需要
	public override int  CheckHealthPoint()
	{
		if (HealthPoint <= 0)
		{
			GetDestroy();
			return -1;
		}
		return 0;
	}
	//协调需要
	public override void  AutoDestroy()
	{
		
	}
	
	public override void GetDestroy()
	{
	}
	//重设子弹
	public override void  Reset()
	{
		CurrentSpeed = speed;
		CurrentASpeed = av_speed;
		
		if(followRoket)
		{
			// A rocket starts at prepareSpeed with no acceleration; LateUpdate switches to speed
			// and av_speed after prepareTime.
			CurrentSpeed = prepareSpeed;
			CurrentASpeed = 0;
		}
		
		HealthPoint = 1;
   		// Sets up the single timed turn in LateUpdate.
   		bulletTime = changeTime;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,angle,0);
		RocketPrepareTime = prepareTime;
		bulletFollowTime = followTime;
		SpeedChange = false;
		targetEnemy = null;
		
		trailToDie = false;
		if(bulletFog != null && bulletFog.GetComponent<ParticleEmit>() != null)
		{
			bulletFog.GetComponent<ParticleEmit>().CreatYanwu();
		}
	}
	
	
	protected void Move()
	{
		  // With avByTime, acceleration applies only while avTime is above zero; without it,
		  // acceleration always applies. Example: speed 10, acceleration 5 and step 0.02 give
		  // 10.1.
		  if (avTime > 0 || !avByTime)
          {
				CurrentSpeed += CurrentASpeed * StepTime;
				
				avTime -= StepTime;
          }
          // Moves along the bullet's own forward axis by the fixed step, for example 10.1 × 0.02 =
          // 0.202 units.
          transform.Translate(0,0,CurrentSpeed * StepTime, Space.Self);
	}
	
	void ChangeAngle()
	{
		if (changeToPlayer)
		{
			float playAngle = transform.eulerAngles.y;
			float fx = player.transform.position.x - transform.position.x;
			float fz = player.transform.position.z  - transform.position.z;
			// Atan2(x, z) gives a yaw of 0 along +z that grows toward +x, which matches Unity's y
			// rotation.
			playAngle = Mathf.Atan2(fx, fz) * Mathf.Rad2Deg;
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,playAngle, transform.eulerAngles.z); 
		}
		else if (changeAngle != 0)
		{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,changeAngle, transform.eulerAngles.z); 
		}
		// A changeSpeed of zero keeps the current speed and acceleration.
		if (changeSpeed != 0)
		{
			CurrentSpeed = changeSpeed ;
			CurrentASpeed = changeAvSpeed ;
		}
	}
	//寻找目标位置
	void GetEnemy()
	{
		// Searches again only when there is no target or the target is dead.
		if(targetEnemy == null || targetEnemy.HealthPoint <= 0)
		{
			float mindistance = 500;
			float distance = 0;
			float fx = 0;
			float fz = 0;
			// Enemy rockets always home on the player.
			if(tag == "EnemyBullet" && player)
			{
				targetEnemy = player.GetComponent<PlayerControl>();
			}
			else
			if(tag == "PlayerBullet")
			{
				List<EnemyControl> enemys = SystemControl.instance.Enemys;
	 			//取出第一个后寻找最近的
	 			if(targetEnemy == null && enemys.Count>0)
	 			{
					targetEnemy = enemys[0];
		 			fx = enemys[0].mPosition.x - player.transform.position.x;
					fz = enemys[0].mPosition.z - player.transform.position.z;
					mindistance = fx * fx + fz * fz;
					TargetIsTank = enemys[0].isTank;
				}
				for (int i = 0; i < enemys.Count; i++)
				{
					//过滤、飞出屏幕的
					ScreenPosition = Camera.main.WorldToScreenPoint(enemys[i].mPosition);
		            // Only enemies inside the Camera.main viewport can become the new target.
		            if (ScreenPosition.x > 0 && ScreenPosition.x < Screen.width && ScreenPosition.y > 0 && ScreenPosition.y < Screen.height)
					{
						fx = enemys[i].mPosition.x - player.transform.position.x;
						fz = enemys[i].mPosition.z - player.transform.position.z;
						distance = fx * fx + fz * fz;
						if (distance <  mindistance && enemys[i].status != BodyStatus.notBeHit)
						{
							TargetIsTank = enemys[i].isTank;
		 					targetEnemy = enemys[i];
		 					mindistance = distance;
						}
					}
					else if(targetEnemy == enemys[i] && (i == 0 || enemys[i].status == BodyStatus.notBeHit))
		 				targetEnemy = null;
				}
			}
		}
	}
	
	//往目标位置飞
	protected void FollowEnemy()
	{
		if(targetEnemy != null && targetEnemy.HealthPoint > 0)
		{
			if(TargetIsTank)
			{
				// Projects the tank through CameraScence to the screen and back through
				// CameraMain, so the aim point is in main-camera space at the same screen depth.
				Vector3 t_ScreenPosition =  SystemControl.instance.CameraScence.WorldToScreenPoint(targetEnemy.transform.position);
				t_ScreenPosition = SystemControl.instance.CameraMain.ScreenToWorldPoint(t_ScreenPosition);
				
				float playAngle = transform.eulerAngles.y;
				float fx = t_ScreenPosition.x - transform.position.x;
				float fz = t_ScreenPosition.z - transform.position.z;
				float desAngle = Mathf.Atan2(fx, fz) * Mathf.Rad2Deg;
				// Maps Atan2's -180 to 180 range to 0 to 360 so it can be compared with
				// eulerAngles.y.
				if(desAngle < 0)
				{
				   desAngle += 360;
				}
				float rotateAngle = 0;
				// Turns the shorter way, capped at followAngle per second. Example: with playAngle
				// 350 and desAngle 10 the gap is 340, so it uses 10 + 360 - 350 = 20 and turns
				// +0.18 at 9 degrees per second and a 0.02 s frame.
				if(Mathf.Abs(desAngle - playAngle) <= 180 )
				{
					if(desAngle > playAngle)
					{
					    if(desAngle - playAngle >  followAngle*Time.deltaTime)
					   			rotateAngle = followAngle*Time.deltaTime;
						else
								rotateAngle = desAngle - playAngle;
					}
					else
					{
					    if(desAngle - playAngle >  -followAngle*Time.deltaTime)
					   			rotateAngle = desAngle - playAngle;
						else
								rotateAngle = -followAngle*Time.deltaTime;
					}
				}
				else
				{
					if(desAngle >=  playAngle)
					{
					    if(playAngle+360-desAngle >  followAngle*Time.deltaTime)
					   			rotateAngle = -followAngle*Time.deltaTime;
						else
								rotateAngle = -(playAngle+360-desAngle);
					}
					else
					{
					    if(desAngle+360-playAngle >  followAngle*Time.deltaTime)
					   			rotateAngle = followAngle*Time.deltaTime;
						else
								rotateAngle = desAngle+360-playAngle ;
					}
				}
				// Rotates about the world y axis, so any pitch is kept.
				transform.Rotate(0,rotateAngle,0,Space.World);
        	}
        	else
        	{
				float playAngle = transform.eulerAngles.y;
				float fx = targetEnemy.transform.position.x - transform.position.x;
				float fz = targetEnemy.transform.position.z  - transform.position.z;
				float desAngle = Mathf.Atan2(fx, fz) * Mathf.Rad2Deg;
				if(desAngle < 0)
				{
				   desAngle += 360;
				}
				float rotateAngle = 0;
				if(Mathf.Abs(desAngle - playAngle)<180 )
				{
					if(desAngle >= playAngle)
					{
					    if(desAngle - playAngle >  followAngle*Time.deltaTime)
					   			rotateAngle = followAngle*Time.deltaTime;
						else
								rotateAngle = desAngle - playAngle ;
					}
					else
					{
					    if(desAngle - playAngle >  -followAngle*Time.deltaTime)
					   			rotateAngle = desAngle - playAngle ;
						else
								rotateAngle = -followAngle*Time.deltaTime;
					}
				}
				else
				{
					if(desAngle >=  playAngle)
					{
					    if(playAngle+360-desAngle >  followAngle*Time.deltaTime)
					   			rotateAngle = -followAngle*Time.deltaTime;
					    else if(desAngle ==  playAngle) rotateAngle = 0;
						else
								rotateAngle = -(playAngle+360-desAngle) ;
					}
					else
					{
					    if(desAngle+360-playAngle >  followAngle*Time.deltaTime)
					   			rotateAngle = followAngle*Time.deltaTime;
					    else if(desAngle ==  playAngle) rotateAngle =0 ;
						else
								rotateAngle = desAngle+360-playAngle ;
					}
				}
				transform.Rotate(0,rotateAngle,0,Space.World);
        	}
			
			// Steering resets the acceleration to av_speed every frame it runs.
			CurrentASpeed = av_speed;
	    }
	    else
	    {
	    	// Clearing a dead target lets GetEnemy pick a new one on the next frame.
	    	targetEnemy = null;
	    }
	}
}
