using UnityEngine;

/// <summary>
/// The player's plane: hit points from the chosen plane, damage while canBeHit and unshielded,
/// the shield, magnet and pick-up effects, death (a spare life revives it after ReviveDelay, else
/// the revive window opens), the blinking invincibility after a revive, and the fly-out at the
/// end of the level (iTween callbacks ExitStart/ExitComplete).
/// </summary>
public class PlayerControl : ObjectControl
{
	[HideInInspector]
	public float PlayerMaxHp;
	
	[HideInInspector]
	public bool IsDie;
	
	[HideInInspector]
	public int AllReviveNum;//本关复活次数
	
	[HideInInspector]
	public PlayerFireControl playerFire;
	
	public TrailRenderer[] smokes = new TrailRenderer[0];//尾烟
	
	public ParticleEmitter[] flaringback_big = new ParticleEmitter[0];//尾焰
	
	public ParticleEmitter[] flaringback_small = new ParticleEmitter[0];
	
	public GameObject Model;//飞机模型，无敌时闪烁
	
	public GameObject Shield;//护盾
	
	public float ShieldTime = 5;
	
	public GameObject CiTie;//磁铁特效
	
	public GameObject EatEffect;//吃道具特效
	
	public GameObject Explosion;//死亡爆炸
	
	public float ReviveDelay = 2;//用掉一条命后复活的时间
	
	public float InvincibleTime = 3;//复活后无敌时间
	
	private bool shielded;
	
	void Awake()
	{
		playerFire = GetComponent<PlayerFireControl>();
		DataConfigs.SetBlood(DataManager.GetSavedInt("Key_CurrentPlaneType"));
		PlayerMaxHp = DataConfigs.playerHealthPoint;
		HealthPoint = PlayerMaxHp;
	}
	
	void Start()
	{
		GameUIControl.instance.ShowRemainderLifes(DataConfigs.LifeNum);
	}
	
	public override void InCollision(ObjectControl other)
	{
		if (IsDie || shielded || status != BodyStatus.canBeHit)
		{
			return;
		}
		//自动炸弹：致命一击时自动放雷（放雷后无敌），不掉血
		if (HealthPoint <= other.AttackPower && DataConfigs.AutoBoomAttribute && DataManager.BoomCount > 0)
		{
			GameUIControl.instance.Leftbutton.LauncherBomp();
			if (status == BodyStatus.invincible)
			{
				return;
			}
		}
		HealthPoint -= other.AttackPower;
		if (HealthPoint < 0)
		{
			HealthPoint = 0;
		}
		SystemControl.instance.UpdatePlayerHpPrg();
	}
	
	public override int CheckHealthPoint()
	{
		if (HealthPoint <= 0)
		{
			if (!IsDie)
			{
				GetDestroy();
			}
			return -1;
		}
		return 0;
	}
	
	//死亡：有剩余生命则稍后复活，否则弹出复活窗口
	public override void GetDestroy()
	{
		IsDie = true;
		status = BodyStatus.notBeHit;
		CancelInvoke("Shine");
		CancelInvoke("CanHit");
		playerFire.SetFire(false);
		GetComponent<InputControl>().canMove = false;
		if (Explosion != null)
		{
			SystemControl.GetObject(Explosion, transform.position, Explosion.transform.rotation);
		}
		Model.SetActive(false);
		if (DataConfigs.LifeNum > 0)
		{
			DataConfigs.LifeNum--;
			GameUIControl.instance.ShowRemainderLifes(DataConfigs.LifeNum);
			Invoke("Revived", ReviveDelay);
		}
		else
		{
			GameUIControl.instance.ShowReviveUI();
		}
	}
	
	public override void Reset()
	{
		HealthPoint = PlayerMaxHp;
		IsDie = false;
		status = BodyStatus.canBeHit;
	}
	
	/// <summary>
	/// Back with full HP, firing again, and invincible (blinking) for InvincibleTime.
	/// </summary>
	public void Revived()
	{
		if (IsDie)
		{
			AllReviveNum++;
		}
		Reset();
		Model.SetActive(true);
		GetComponent<InputControl>().canMove = true;
		playerFire.SetFire(true);
		SystemControl.instance.UpdatePlayerHpPrg();
		status = BodyStatus.invincible;
		CancelInvoke("Shine");
		InvokeRepeating("Shine", 0, 0.1f);
		CancelInvoke("CanHit");
		Invoke("CanHit", InvincibleTime);
	}
	
	void Shine()
	{
		Model.SetActive(!Model.activeSelf);
	}
	
	//停止闪烁
	public void noshine()
	{
		CancelInvoke("Shine");
		Model.SetActive(true);
	}
	
	//无敌结束
	public void CanHit()
	{
		noshine();
		status = BodyStatus.canBeHit;
	}
	
	/// <summary>
	/// Uses one owned shield, if any, and blocks all damage for ShieldTime.
	/// </summary>
	public void OpenShild()
	{
		if (DataManager.Shield > 0)
		{
			DataManager.Shield--;
			GameUIControl.instance.Leftbutton.UpdateShildLable();
		}
		shielded = true;
		Shield.SetActive(true);
		CancelInvoke("CloseShild");
		Invoke("CloseShild", ShieldTime);
	}
	
	void CloseShild()
	{
		shielded = false;
		Shield.SetActive(false);
	}
	
	//磁铁：金币吸附范围由PropsControl根据GameUIControl.FirstCitie放大
	public void SetCitie()
	{
		CiTie.SetActive(true);
	}
	
	public void eatPropsEffect()
	{
		EatEffect.SetActive(false);
		EatEffect.SetActive(true);
	}
	
	//iTween回调：飞出场景开始
	void ExitStart()
	{
		status = BodyStatus.notBeHit;
		GetComponent<InputControl>().canMove = false;
		playerFire.SetFire(false);
	}
	
	//iTween回调：飞出场景结束，结束本关
	void ExitComplete()
	{
		SystemControl.instance.GameFail();
	}
}
