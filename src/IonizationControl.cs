/// <summary>
/// IonizationControl boss离子雷射炮控制器
/// </summary>
using UnityEngine;

/// <summary>
/// Runs a timed sequence from lifeTime: the prepare effect turns on at StartPrepareEffectTime and
/// off at EndPrepareEffectTime, the laser starts at StartLaserTime, and it joins collision checks
/// 0.5 s later. The object shuts down 0.5 s before LaserOverTime. PrepareState and LaserState step
/// 0, 1, 2 so each stage fires once.
/// </summary>
public class IonizationControl : ObjectControl
{
	public NcSpriteAnimation Anim;
	
	public ParticleSystem prepareEffect;
	
	public float AttackPowerSecond = 200;
	
	public float StartPrepareEffectTime;
	
	public float EndPrepareEffectTime;
	
	public float StartLaserTime;
	
	public float LaserOverTime = 1.8f;
	
	private float lifeZ_collition;
	
	private float startZ_collition;
	
	private float lifeTime;
	
	private bool AddToCollision;
	
	private int  PrepareState;
	
	private int  LaserState;
	
	public bool test = true;
	
	private Vector3 rightdown;
	private Vector3 rightup;
	private Vector3 leftdown;
	private Vector3 leftup;
	/// <summary>
	/// Keeps the Inspector value of z_collition so that each ReSet restarts the box length from it.
	/// </summary>
	void Awake()
	{
		startZ_collition = z_collition;
	}
	
	void Start()
	{

	   ReSet();
	}
	
	void OnEnable()
	{
		// Reset runs on both enable and disable, so every activation starts the timeline from
		// zero.
		ReSet();
	}
	
	void OnDisable()
	{
		ReSet();
	}
	
	void  ReSet()
	{
		prepareEffect.gameObject.SetActive(false);
		
		// Growth rate per second that DrawCollisionBox applies: with z_collition 3, StartLaserTime
		// 0.8 and LaserOverTime 1.8 it is 3 / 1 = 3 units per second.
		float laserTime = LaserOverTime - StartLaserTime;
		z_collition = startZ_collition;
		lifeZ_collition = z_collition/laserTime;
		PrepareState = 0;
		LaserState = 0 ;
		lifeTime = 0; 
		AddToCollision = false;
		status = BodyStatus.canBeHit;
		// Drops the registration that AddToCheck made, so SystemControl no longer refers to this
		// laser.
		SystemControl.instance.ionizationLaser = null;
	}

	void Update()
	{

		lifeTime +=   Time.deltaTime;
		if(lifeTime >= StartPrepareEffectTime && PrepareState == 0)
		{
			BeginPrepareEffect();
			PrepareState = 1;
		}
		
		if(lifeTime >= EndPrepareEffectTime && PrepareState == 1)
		{
			EndPrepareEffect();
			PrepareState = 2;
		}
		
		if(lifeTime >= StartLaserTime &&  LaserState == 0)
		{
			BeginLaser();
			LaserState = 1;
		}
			
		if(AddToCollision)
		{
			DrawCollisionBox();
		}

		// With LaserOverTime 1.8 the laser ends at 1.3 s of lifeTime.
		if(lifeTime >= LaserOverTime-0.5f &&  LaserState == 1)
		{
			MusicManager.Instance.Play("game_bosslaserend");
			// Deactivating runs OnDisable and its ReSet here, and the explicit ReSet below also
			// puts LaserState back to 0.
			gameObject.SetActive(false);
			LaserState = 2;
			ReSet();
		}
	}
	
	//协调需要
	public override void  InCollision(ObjectControl other)
	{

	}
	//协调需要
	public override int  CheckHealthPoint()
	{
			
		// Returns -1 after calling GetDestroy when health is used up, otherwise 0.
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
	
	public override void  Reset()
	{

	}
	public void DrawCollisionBox()
	{
	    
		// The box grows by elapsed time: at lifeZ_collition per second up to a half-length of 15,
		// then five times faster.
		float fndeltaTime = Time.deltaTime;
	    //风火加载也会加速，故用时间
		if(z_collition <= 15)
			z_collition = z_collition + lifeZ_collition*fndeltaTime ;
		else
			z_collition = z_collition + lifeZ_collition*fndeltaTime*5 ;
		if(test)
		{
			// Corners of the rectangle in the x-z plane, x_collition and z_collition each side of
			// the centre; y is never set and stays 0.
			rightdown.x = transform.position.x+x_collition;
			rightdown.z = transform.position.z-z_collition;
			rightup.x = transform.position.x+x_collition;
			rightup.z = transform.position.z+z_collition;
			leftdown.x = transform.position.x-x_collition;
			leftdown.z = transform.position.z-z_collition;
			leftup.x = transform.position.x-x_collition;
			leftup.z = transform.position.z+z_collition;
			// Debug lines show only in the Scene view and only while test is true.
			Debug.DrawLine(rightdown, rightup , Color.green);      //绘制线      
			Debug.DrawLine(rightdown, leftdown , Color.green);      //绘制线      
			Debug.DrawLine(rightup, leftup , Color.green);      //绘制线      
			Debug.DrawLine(leftdown, leftup , Color.green);      //绘制线      
		}
	}
	
	public void AddToCheck()
	{
		SystemControl.instance.ionizationLaser = this;
		// From here on Update grows the collision box every frame.
		AddToCollision = true;
	}
	
	public void BeginPrepareEffect()
	{
		MusicManager.Instance.Play("game_bosslaserbegin");
		prepareEffect.gameObject.SetActive(true);
		// Looping keeps the effect playing until EndPrepareEffect hides it.
		prepareEffect.loop = true;
		prepareEffect.Play();
	}
	
	public void EndPrepareEffect()
	{
		prepareEffect.gameObject.SetActive(false);
	}
	
	public void BeginLaser()
	{
		MusicManager.Instance.Play("game_boss2laser");
		Anim.gameObject.SetActive(true);
		Anim.ResetAnimation();
		// Invoke calls the method by name after 0.5 s, so collision starts half a second after the
		// laser animation.
		Invoke("AddToCheck",0.5f);
	}
}
