/*
 * Moves a pooled enemy along its path segments, one iTween MoveTo at a time. The PathComplete
 * callback chains the segments until the list runs out, the last segment repeats, or the enemy
 * leaves without scoring. Every LateUpdate refreshes initPosition, mapping a ground enemy from the
 * scene camera into main-camera space. Move copies that value into mPosition, which the kill label
 * and prop drops later use. Damage only lands while status is canBeHit. CheckHealthPoint turns a
 * non-positive HealthPoint into a single GetDestroy call, which sets notBeHit first so later
 * checks return -1 without paying again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An enemy spawned by a TriggerPoint: flies its PathList with iTween (each path sets its hit
/// state and fire patterns), takes damage while canBeHit, and at death pays score and gold into
/// SystemControl, drops its props, explodes and goes back to the pool.
/// </summary>
public class EnemyControl : ObjectControl
{
	public float restoreHP;//自身血量
	
	public int Score;//击杀得分
	
	public int Gold;//击杀金币
	
	public GameObject explosion;//爆炸特效
	
	[HideInInspector]
	public string about;//出场对话
	
	[HideInInspector]
	public Vector3 aboutScale;
	
	[HideInInspector]
	public float ShowTime;
	
	[HideInInspector]
	public bool EndLoop;//走完路径后是否重复最后一段
	
	[HideInInspector]
	public bool isTank;//地面敌人，在场景相机下
	
	[HideInInspector]
	public bool moveInScreen;
	
	//在主相机空间中的位置（坦克由场景相机换算），每次碰撞检测前复制到mPosition
	[HideInInspector]
	public Vector3 initPosition;
	
	[HideInInspector]
	public Vector3 mPosition;
	
	[HideInInspector]
	public List<MovePath> PathList = new List<MovePath>();
	
	[HideInInspector]
	public List<Prop> propsList = new List<Prop>();
	
	private int pathIndex;
	
	private float appearTime;
	
	void LateUpdate()
	{
		UpdatePosition();
	}
	
	void UpdatePosition()
	{
		Vector3 p = transform.position;
		if (isTank)
		{
			// A ground enemy is placed where the main camera sees the same screen point, at the
			// depth the scene camera measured.
			p = SystemControl.instance.CameraMain.ScreenToWorldPoint(SystemControl.instance.CameraScence.WorldToScreenPoint(p));
		}
		initPosition = p;
	}
	
	/// <summary>
	/// Starts the first path; TriggerPoint calls it after setting every field.
	/// </summary>
	public void Move()
	{
		appearTime = Time.time;
		UpdatePosition();
		mPosition = initPosition;
		if (!string.IsNullOrEmpty(about))
		{
			GameUIControl.DrawScoreMultipleLabel(about, aboutScale, ShowTime, mPosition);
		}
		pathIndex = 0;
		if (PathList.Count > 0)
		{
			MoveAlong(PathList[0]);
		}
	}
	
	void MoveAlong(MovePath p)
	{
		status = p.status;
		if (p.hasStartRotation)
		{
			transform.eulerAngles = p.StartRotation;
		}
		FireControl[] fires = GetComponentsInChildren<FireControl>();
		foreach (FireEditor f in p.firelist)
		{
			foreach (FireControl fc in fires)
			{
				// Fire controls are matched to path entries by GameObject name. An entry with no
				// match changes nothing, and children sharing a name all get the same editor.
				if (fc.gameObject.name == f.name)
				{
					fc.SetFireEditor(f);
				}
			}
		}
		// movetopath false leaves out the curve from the current position to the first node.
		// speedortime true sets the duration from time, otherwise from speed.
		iTween.MoveTo(gameObject, iTween.Hash("path", p.path, "movetopath", false,
			p.speedortime ? "time" : "speed", p.speedortime ? p.time : p.speed,
			"easetype", p.easytype, "looptype", p.looptype, "orienttopath", p.orienttopath,
			"oncomplete", "PathComplete"));
	}
	
	//iTween回调：下一段路径
	void PathComplete()
	{
		pathIndex++;
		if (pathIndex < PathList.Count)
		{
			MoveAlong(PathList[pathIndex]);
		}
		else if (EndLoop)
		{
			// With EndLoop the last segment replays forever. For example, with 3 paths pathIndex
			// becomes 3, is set back to 2, and PathList[2] starts again.
			pathIndex = PathList.Count - 1;
			MoveAlong(PathList[pathIndex]);
		}
		else
		{
			AutoDestroy();
		}
	}
	
	public override void InCollision(ObjectControl other)
	{
		AttackInCollision(other.AttackPower);
	}
	
	public void AttackInCollision(float attackPower)
	{
		if (status != BodyStatus.canBeHit)
		{
			return;
		}
		HealthPoint -= attackPower;
	}
	
	public override int CheckHealthPoint()
	{
		if (HealthPoint <= 0)
		{
			//同一帧多次检查只死亡一次
			if (status != BodyStatus.notBeHit)
			{
				GetDestroy();
			}
			return -1;
		}
		return 0;
	}
	
	//飞出场景，不计分
	public override void AutoDestroy()
	{
		StopFire();
		SystemControl.instance.Enemys.Remove(this);
		SystemControl.DestroyObject(gameObject);
	}
	
	public override void GetDestroy()
	{
		status = BodyStatus.notBeHit;
		iTween.Stop(gameObject);
		StopFire();
		SystemControl.instance.Enemys.Remove(this);
		SystemControl.instance.AddScore(Score);
		SystemControl.instance.AddGold(Gold);
		PlayerAccounts.GetIntance().KilledTheEnemy();
		//一秒内击落为秒杀
		GameUIControl.DrawScoreMultipleLabel(Score, mPosition, Color.white, Time.time - appearTime <= 1f);
		int level = Global.GetLevel();
		foreach (Prop p in propsList)
		{
			p.Appear(mPosition, level);
		}
		if (explosion != null)
		{
			SystemControl.GetObject(explosion, transform.position, explosion.transform.rotation);
		}
		SystemControl.DestroyObject(gameObject);
	}
	
	void StopFire()
	{
		foreach (FireControl fc in GetComponentsInChildren<FireControl>())
		{
			fc.IsFire = false;
			fc.EndFire();
		}
	}
	
	//从对象池取出后，清空上次的路径与掉落
	public override void Reset()
	{
		iTween.Stop(gameObject);
		PathList.Clear();
		propsList.Clear();
		pathIndex = 0;
		status = BodyStatus.canBeHit;
		moveInScreen = false;
	}
}
