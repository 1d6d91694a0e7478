/*
 * Drives one boss through a timed attack cycle with a state machine that Update steps every frame
 * and that iTween callbacks move forward. The boss waits for a run distance, flies in along a
 * named path, and settles at 70% of the screen height. It then opens a fan attack and sweeps left
 * and right across five points. After that it makes a vertical dash and two diagonal dashes, then
 * comes back down from above and starts again. Screen points are turned into world points through
 * the main camera at a fixed depth past the player. FireControl switches the FireList weapons so
 * that at most one is on, and health thresholds swap the body textures and start the damage
 * effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Boss_1 : BossAI
{
	/// <summary>
	/// Body textures picked by ChangeTexture; indices 0, 1 and 2 are used, so at least three
	/// entries are needed.
	/// </summary>
	public Texture[] shenti;
	/// <summary>
	/// Textures for materials named jiyi, indexed the same way as shenti.
	/// </summary>
	public Texture[] jiyi;
	/// <summary>
	/// State codes read by the switch in Update and set by the movement and callback methods.
	/// </summary>
	private const int state_wait = -1;
	private const int state_normal = 0;
	private const int state_enter_1 = 1;
	private const int state_enter_2 = 2;
	private const int state_enter_3 = 3;
	private const int state_run_shuiping = 4;
	private const int state_run_left = 5;
	private const int state_run_right = 6;
	private const int state_run_zhankai = 7;
	private const int state_run_impact_vertical = 8;
	private const int state_run_impact_vertical_up = 9;
	private const int state_run_impact_left_down = 10;
	private const int state_run_impact_right_down = 11;
	private const int state_run_impact_left_up = 12;
	private const int state_run_impact_right_up = 13;
	private const int state_return = 14;
	/// <summary>
	/// Number of texture swaps done, 0 to 3; each health threshold in Update acts only while this
	/// is below its rank.
	/// </summary>
	private int changed;
	/// <summary>
	/// Effects turned on by Maoyan; damageeffect is read with the same index, so it needs at least
	/// as many entries as maoyan.
	/// </summary>
	public List<ParticleSystem> maoyan = new List<ParticleSystem>();
	public List<ParticleSystem> damageeffect = new List<ParticleSystem>();
	public ParticleSystem fengdun;
	public Vector3 BossPosition;
	/// <summary>
	/// Depth from the main camera used by the screen-to-world conversions (usually plus 15), set in
	/// enter.
	/// </summary>
	private float playerz;
	private BossControl Boss;
	/// <summary>
	/// Health read in Reset, used as the base for every percentage threshold.
	/// </summary>
	private float BossHPStart;
	/// <summary>
	/// Weapons switched by FireControl at fixed indices 0 to 9, so the list needs ten entries for
	/// every name to work.
	/// </summary>
	public List<BossFireControl> FireList = new List<BossFireControl>();
	/// <summary>
	/// Dashes made since the last return, counted by DashPlayerSelect.
	/// </summary>
	private int hitCount;
	/// <summary>
	/// Last name passed to FireControl; an empty string means all weapons were turned off.
	/// </summary>
	private string fireName;
	private Camera cameramain;
	private Camera camerascence;
	/// <summary>
	/// Step within state_enter_1: 0 before the rise above the screen starts, 1 after it has been
	/// started.
	/// </summary>
	private int mark;
	/// <summary>
	/// One-shot flag: true arms the fan attack in state_run_zhankai, and false means it has already
	/// been started.
	/// </summary>
	private bool tempTag;
	/// <summary>
	/// Index of the next sweep point in path, 1 to 4; a value of 5 ends the sweep.
	/// </summary>
	private int shuiPingPath = 1;
	/// <summary>
	/// Counts fanzhuan plays in state_enter_1 so that the flip plays only once.
	/// </summary>
	private int anim;
	private AnimationState Ani_youzou;
	private AnimationState Ani_fanzhuan;
	private AnimationState Ani_zhankai;
	/// <summary>
	/// Sweep points at 70% of the screen height: center, quarter width, center, three-quarter
	/// width, center.
	/// </summary>
	private Vector3[] path = new Vector3[5];
	/// <summary>
	/// Vertical dash from 70% of the screen height straight down to one full screen height below
	/// the bottom.
	/// </summary>
	private Vector3[] path_impact_vertical = new Vector3[2];

	/// <summary>
	/// Sets the texture of every shenti and jiyi material in the children, starts the matching
	/// effects and counts the swap. Reading renderer.materials gives per-renderer instances whose
	/// names end in " (Instance)", which is why both names are checked.
	/// </summary>
	private void ChangeTexture(int count)
	{
		foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
		{
			foreach (Material material in renderer.materials)
			{
				string name = material.name;
				if (name.Equals("shenti (Instance)") || name.Equals("shenti"))
				{
					material.mainTexture = shenti[count];
				}
				if (name.Equals("jiyi (Instance)") || name.Equals("jiyi"))
				{
					material.mainTexture = jiyi[count];
				}
			}
		}
		Maoyan(count);
		changed++;
	}

	/// <summary>
	/// Shows and plays the effect pair at count. A count out of range only logs an error, and the
	/// range is checked against maoyan alone.
	/// </summary>
	public void Maoyan(int count)
	{
		if (count < 0)
		{
			Debug.LogError("count <0;" + $"count:{count}");
			return;
		}
		if (count >= maoyan.Count)
		{
			Debug.LogError("count out of range:" + count);
			return;
		}
		ParticleSystem particleSystem = maoyan[count];
		particleSystem.gameObject.SetActive(value: true);
		particleSystem.Play();
		ParticleSystem damage = damageeffect[count];
		damage.gameObject.SetActive(value: true);
		damage.Play();
	}

	private void hideMaoyan()
	{
		if (maoyan != null && maoyan.Count > 0)
		{
			foreach (ParticleSystem item in maoyan)
			{
				item.gameObject.SetActive(value: false);
			}
		}
		if (damageeffect != null && damageeffect.Count > 0)
		{
			foreach (ParticleSystem item in damageeffect)
			{
				item.gameObject.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Caches the three clips with their starting speeds and hides every effect. Reset sets
	/// state_normal, so state_wait has to be set after it for the boss to wait until the run
	/// distance is reached.
	/// </summary>
	public void Awake()
	{
		hideMaoyan();
		foreach (AnimationState item in animation)
		{
			if (item.name == "youzou")
			{
				Ani_youzou = item;
				Ani_youzou.speed = 0.5f;
			}
			else if (item.name == "fanzhuan")
			{
				Ani_fanzhuan = item;
				Ani_fanzhuan.speed = 0.2f;
			}
			else if (item.name == "zhankai")
			{
				Ani_zhankai = item;
				Ani_zhankai.speed = 0.2f;
			}
		}
		Reset();
		state = state_wait;
		fengdun.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Runs once per frame: turns weapons off on death, applies the health texture stages, then
	/// steps the state.
	/// </summary>
	private void Update()
	{
		if (Boss.HealthPoint <= 0f)
		{
			// The fireName check keeps FireControl from being called every frame after death.
			if (fireName != string.Empty)
			{
				FireControl(string.Empty);
			}
			return;
		}
		// The three checks do not exclude each other, so one large hit can apply several stages in
		// the same frame. With BossHPStart 1000 and health dropping to 450, the first check
		// applies stage 0 and sets changed to 1, then the second applies stage 1 and sets changed
		// to 2; the 30% stage waits until health reaches 300.
		if (Boss.HealthPoint <= BossHPStart * 0.8f && changed < 1)
		{
			ChangeTexture(0);
		}
		if (Boss.HealthPoint <= BossHPStart * 0.5f && changed < 2)
		{
			ChangeTexture(1);
		}
		if (Boss.HealthPoint <= BossHPStart * 0.3f && changed < 3)
		{
			ChangeTexture(2);
		}
		switch (state)
		{
		case state_wait:
			// Leaves waiting once the run distance reported by SystemControl reaches distance_run.
			if (distance_run <= SystemControl.instance.Distance)
			{
				state = state_normal;
			}
			break;
		case state_normal:
			// Reset parks the boss and sets state_normal again; when no tween is running, enter
			// moves the boss to its start and sets state_enter_1.
			Reset();
			SystemControl.instance.Enemys.AddRange(bossControls);
			if (base.GetComponent<iTween>() == null)
			{
				SystemControl.instance.CameraScence.GetComponent<CameraControl>().Shake(2f);
				enter();
				mark = 0;
			}
			break;
		case state_enter_1:
			// Plays fanzhuan once, then keeps youzou looping whenever neither clip is playing.
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan"))
			{
				if (anim == 0)
				{
					animation.Play("fanzhuan");
					anim++;
				}
				else
				{
					animation.Play("youzou");
				}
			}
			// After the entry path ends, turns on player fire and rises to 4/3 of the screen
			// height. With integer math and a height of 1080, 1080 / 3 * 4 is 1440, which is off
			// the top of the screen.
			if (base.GetComponent<iTween>() == null && mark == 0)
			{
				SystemControl.instance.Player.GetComponent<PlayerFireControl>().SetFire(true);
				Vector3 target = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 3 * 4, playerz + 15f));
				iTween.MoveTo(base.gameObject, iTween.Hash("position", target, "speed", 40, "easetype", iTween.EaseType.linear));
				mark++;
			}
			if (base.GetComponent<iTween>() == null && mark == 1)
			{
				state = state_enter_2;
			}
			break;
		case state_enter_2:
			// Starts only when no tween is running. Once MoveTo has added its tween this block
			// waits, and run_zhankai changes the state when the 2 second descent ends.
			if (base.GetComponent<iTween>() == null)
			{
				foreach (AnimationState item in animation)
				{
					if (item.name == "youzou")
					{
						item.speed = 0.1f;
					}
					// Every clip jumps to its midpoint.
					item.time = item.length / 2f;
				}
				base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				// With a height of 1080, 1080 / 10 * 7 is 756, which is 70% of the way up the
				// screen.
				Vector3 target = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 10 * 7, playerz + 15f));
				iTween.MoveTo(base.gameObject, iTween.Hash("position", target, "movetopath", false, "time", 2, "oncomplete", "run_zhankai", "easetype", iTween.EaseType.easeInOutQuad));
				tempTag = true;
			}
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan"))
			{
				animation.Play("youzou");
			}
			break;
		case state_run_shuiping:
			enter_run();
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		case state_run_left:
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		case state_run_right:
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		case state_run_zhankai:
			// The first idle frame with tempTag set starts the fan attack; the next idle frame
			// after zhankai ends moves on to the sweep.
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai") && tempTag)
			{
				// BossHPStart * 0f is zero, so this branch needs health at or below zero; the same
				// test is used again in later methods.
				if (Boss.HealthPoint <= BossHPStart * 0f)
				{
					FireControl("middle");
				}
				else
				{
					FireControl("yulin");
				}
				// A speed of length / 3 makes the clip last 3 seconds; for example, a 1.5 second
				// clip gets speed 0.5.
				Ani_zhankai.speed = Ani_zhankai.length / 3f;
				animation.Play("zhankai");
				tempTag = false;
			}
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai") && !tempTag)
			{
				state = state_run_shuiping;
			}
			break;
		case state_run_impact_vertical:
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		case state_run_impact_vertical_up:
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		case state_run_impact_left_down:
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		case state_run_impact_right_down:
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		case state_run_impact_left_up:
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		case state_run_impact_right_up:
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		case state_return:
			if (!animation.IsPlaying("youzou") && !animation.IsPlaying("fanzhuan") && !animation.IsPlaying("zhankai"))
			{
				animation.Play("youzou");
			}
			break;
		}
	}

	/// <summary>
	/// Makes every part harmless and not hittable, turns off all weapons, parks the boss far away
	/// at 1000, 1000, 1000, and stores its current health as the starting value. Boss is read here,
	/// and Update relies on it.
	/// </summary>
	private void Reset()
	{
		state = state_normal;
		foreach (BossControl bossControl in bossControls)
		{
			bossControl.AttackPower = 0f;
			bossControl.status = BodyStatus.notBeHit;
		}
		FireControl(string.Empty);
		base.transform.position = new Vector3(1000f, 1000f, 1000f);
		Boss = base.gameObject.GetComponent<BossControl>();
		BossHPStart = Boss.HealthPoint;
	}

	/// <summary>
	/// Builds every screen-anchored point from the current screen size and player depth, then
	/// starts the 6 second entry along bosspath_2, turning to face along the path. These points are
	/// fixed here, so they follow the screen size at entry time.
	/// </summary>
	private void enter()
	{
		state = state_enter_1;
		cameramain = SystemControl.instance.CameraMain;
		camerascence = SystemControl.instance.CameraScence;
		// The z value from WorldToScreenPoint is the player's distance in front of the camera, so
		// the points below lie 23 units past it (8 plus 15).
		playerz = cameramain.WorldToScreenPoint(SystemControl.instance.Player.transform.position).z + 8f;
		this.path[0] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 10 * 7, playerz + 15f));
		this.path[1] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 4, Screen.height / 10 * 7, playerz + 15f));
		this.path[2] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 10 * 7, playerz + 15f));
		this.path[3] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 4 * 3, Screen.height / 10 * 7, playerz + 15f));
		this.path[4] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 10 * 7, playerz + 15f));
		path_impact_vertical[0] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 10 * 7, playerz + 15f));
		path_impact_vertical[1] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, -Screen.height, playerz + 15f));
		Vector3[] entry = new Vector3[2];
		// Starts below the screen (-1.5 screen heights); entry[1] is not used later.
		entry[0] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, -Screen.height / 2 * 3, playerz + 15f));
		entry[1] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 3, playerz));
		base.transform.position = entry[0];
		// Points of the iTweenPath named bosspath_2; enterPath receives them in order.
		Vector3[] path = iTweenPath.GetPath("bosspath_2");
		Vector3[] enterPath = new Vector3[path.Length];
		MapBlock[] blocks = SystemControl.instance.mapUpdate.CurrentBlocks.ToArray();
		// This value is overwritten on the first loop pass, where it becomes path[0] - path[0],
		// which is zero, so enterPath equals the bosspath_2 points.
		Vector3 offset = blocks[blocks.Length - 1].Block.transform.position - new Vector3(0f, 0f, blocks[blocks.Length - 1].Height);
		for (int i = 0; i < path.Length; i++)
		{
			if (i == 0)
			{
				enterPath[i] = path[i];
				offset = path[i] - enterPath[i];
			}
			else
			{
				enterPath[i] = path[i] - offset;
			}
		}
		animation.Play("youzou");
		iTween.MoveTo(base.gameObject, iTween.Hash("path", enterPath, "movetopath", false, "time", 6f, "easetype", iTween.EaseType.linear, "orienttopath", true));
	}

	/// <summary>
	/// Moves the boss to the main-camera world point that matches where it sat on screen under the
	/// scene camera, keeping that camera's depth value. It then moves the boss up to 4/3 of the
	/// screen height at speed 40.
	/// </summary>
	private void enter_1()
	{
		Vector3 position = camerascence.WorldToScreenPoint(base.transform.position);
		position = cameramain.ScreenToWorldPoint(position);
		base.transform.position = position;
		Vector3 target = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 3 * 4, playerz + 15f));
		iTween.MoveTo(base.gameObject, iTween.Hash("position", target, "speed", 40, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Does the same descent as state_enter_2, but sets youzou to 0.2, leaves the clip times as
	/// they are, and sets state_enter_3.
	/// </summary>
	private void enter_2()
	{
		state = state_enter_3;
		foreach (AnimationState item in animation)
		{
			if (item.name == "youzou")
			{
				item.speed = 0.2f;
			}
		}
		base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		Vector3 target = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 10 * 7, playerz + 15f));
		iTween.MoveTo(base.gameObject, iTween.Hash("position", target, "movetopath", false, "time", 2, "oncomplete", "run_zhankai", "easetype", iTween.EaseType.easeInOutQuad));
		tempTag = true;
	}

	/// <summary>
	/// Called every frame in state_run_shuiping, but it only queues a leg when no tween is running,
	/// so each leg begins after the previous one ends. Each leg waits legDelay seconds, then moves
	/// to path[shuiPingPath] in legTime seconds, and AnimationPlayFanZhuan runs at the start of the
	/// move.
	/// </summary>
	private void enter_run()
	{
		if (base.GetComponent<iTween>() == null)
		{
			float legTime = 2f;
			float legDelay = 3f;
			// Leg to the left quarter: fanzhuan runs backwards, and at or below half health the
			// wait before the leg drops from 6 seconds to 0.01. No weapon is chosen here, so
			// whichever one was on stays on.
			if (shuiPingPath == 1)
			{
				legTime = 1.5f;
				if (Boss.HealthPoint <= BossHPStart * 0.5f)
				{
					legDelay = 0.01f;
				}
				else
				{
					legDelay = 6f;
				}
				// A negative speed of length / 1.5 plays the flip backwards over the 1.5 second
				// leg.
				Ani_fanzhuan.speed = (0f - Ani_fanzhuan.length) / legTime;
				Ani_fanzhuan.time = Ani_fanzhuan.length;
			}
			else if (shuiPingPath == 2)
			{
				// Back to center with a forward flip. The weapon chosen here fires during the 6
				// second wait, and AnimationPlayFanZhuan swaps it when the move starts.
				legTime = 1.5f;
				legDelay = 6f;
				Ani_fanzhuan.speed = Ani_fanzhuan.length / legTime;
				if (Boss.HealthPoint <= BossHPStart * 0f)
				{
					FireControl("left");
				}
				else
				{
					FireControl("laser");
				}
			}
			else if (shuiPingPath == 3)
			{
				legTime = 1.5f;
				// The third leg waits 16 seconds with the aiming weapon on before it moves right.
				legDelay = 16f;
				Ani_fanzhuan.speed = Ani_fanzhuan.length / legTime;
				if (Boss.HealthPoint <= BossHPStart * 0f)
				{
					FireControl("middle2");
				}
				else
				{
					FireControl("aim");
				}
			}
			else if (shuiPingPath == 4)
			{
				legTime = 1.5f;
				legDelay = 6f;
				Ani_fanzhuan.speed = (0f - Ani_fanzhuan.length) / legTime;
				if (Boss.HealthPoint <= BossHPStart * 0f)
				{
					FireControl("right");
				}
				else
				{
					FireControl("laser");
				}
			}
			// Legs run 1 to 4; at 5 the index wraps back to 1 and the boss leaves the sweep,
			// normally through the vertical dash.
			if (shuiPingPath <= 4)
			{
				iTween.MoveTo(base.gameObject, iTween.Hash("delay", legDelay, "onstart", "AnimationPlayFanZhuan", "position", path[shuiPingPath], "movetopath", false, "time", legTime, "easetype", iTween.EaseType.linear));
				shuiPingPath++;
			}
			else
			{
				shuiPingPath = 1;
				if (Boss.HealthPoint <= BossHPStart * 0f)
				{
					state = state_run_zhankai;
					animation.Stop("youzou");
				}
				else
				{
					impact_verticle();
				}
				FireControl(string.Empty);
			}
		}
		if (Boss.HealthPoint <= BossHPStart * 0f)
		{
			FireControl(string.Empty);
		}
	}

	/// <summary>
	/// The iTween onstart callback for each sweep leg: it swaps youzou for the flip and fires
	/// rockets during the move. With a negative speed the clip plays backwards, so its time is set
	/// to the end to give it a full run.
	/// </summary>
	private void AnimationPlayFanZhuan()
	{
		animation.Stop("youzou");
		animation.Play("fanzhuan");
		if (Ani_fanzhuan.speed <= 0f)
		{
			Ani_fanzhuan.time = Ani_fanzhuan.length;
		}
		if (Boss.HealthPoint <= BossHPStart * 0f)
		{
			FireControl("rolling");
		}
		else
		{
			FireControl("rocket");
		}
	}

	/// <summary>
	/// The iTween oncomplete callback for the descents and the return path. At or below half health
	/// it goes straight to the sweep; otherwise it arms the fan attack and makes every part
	/// hittable.
	/// </summary>
	private void run_zhankai()
	{
		SystemControl.instance.ShowBossHPPrg();
		if (Boss.HealthPoint <= BossHPStart * 0.5f)
		{
			state = state_run_shuiping;
		}
		else
		{
			state = state_run_zhankai;
			tempTag = true;
			foreach (BossControl bossControl in bossControls)
			{
				bossControl.status = BodyStatus.canBeHit;
			}
		}
	}

	/// <summary>
	/// The onUpdate callback of the ValueTo in impact_verticle; it receives each value from 0.1 up
	/// to 0.8.
	/// </summary>
	private void UpdateAni(float speed)
	{
		Ani_youzou.speed = speed;
	}

	private void OnStartFengDun()
	{
		fengdun.gameObject.SetActive(value: true);
		fengdun.Play();
	}

	/// <summary>
	/// Clears the live particles and hides the shield effect; it does nothing if the effect is
	/// already hidden.
	/// </summary>
	private void OnCompleteFengDun()
	{
		if (fengdun.gameObject.activeSelf)
		{
			fengdun.Clear();
			fengdun.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// startRotation is in radians; 180 degrees gives pi, about 3.1416.
	/// </summary>
	private void ChangeAngle(float angle)
	{
		fengdun.startRotation = AngleToRadian(angle);
	}

	/// <summary>
	/// Ends a round of dashes. It hides the shield, slows youzou and stops fire, then comes down
	/// from 1.5 screen heights above to 70% of the height at speed 40, after which run_zhankai
	/// starts the cycle again.
	/// </summary>
	private void return_screen()
	{
		OnCompleteFengDun();
		Ani_youzou.speed = 0.1f;
		state = state_return;
		FireControl(string.Empty);
		base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		ChangeAngle(180f);
		Vector3[] returnPath = new Vector3[2];
		returnPath[0] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2 * 3, playerz + 15f));
		returnPath[1] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 10 * 7, playerz + 15f));
		iTween.MoveTo(base.gameObject, iTween.Hash("path", returnPath, "movetopath", false, "speed", 40, "oncomplete", "run_zhankai", "easetype", iTween.EaseType.easeInOutQuad));
	}

	public float AngleToRadian(float ang)
	{
		return ang * (float)Math.PI / 180f;
	}

	/// <summary>
	/// Charges for 3 seconds while youzou speeds up from 0.1 to 0.8; the 3 second delay on the dash
	/// matches the ramp. It then dashes from 70% of the height down past the bottom at speed 150,
	/// and DashPlayerSelect picks the next move when the dash ends.
	/// </summary>
	private void impact_verticle()
	{
		fengdun.gameObject.SetActive(value: true);
		ChangeAngle(180f);
		fengdun.Play();
		state = state_run_impact_vertical;
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0.1f, "to", 0.8f, "time", 3, "onUpdate", "UpdateAni"));
		tempTag = true;
		FireControl(string.Empty);
		iTween.MoveTo(base.gameObject, iTween.Hash("delay", 3, "path", path_impact_vertical, "speed", 150, "oncomplete", "DashPlayerSelect", "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Dashes upward from half a screen below to 1.5 screens above, after a 1 second delay while
	/// the warning arrow shows.
	/// </summary>
	private void impact_vertical_up()
	{
		tempTag = true;
		state = state_run_impact_vertical_up;
		Ani_youzou.speed = 0.8f;
		SetArrowActive(0f, 180f);
		FireControl(string.Empty);
		Vector3[] dashPath = new Vector3[2];
		dashPath[0] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, -Screen.height / 2, playerz + 15f));
		dashPath[1] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2 * 3, playerz + 15f));
		base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		ChangeAngle(0f);
		iTween.MoveTo(base.gameObject, iTween.Hash("delay", 1, "path", dashPath, "movetopath", false, "orienttopath", true, "time", 3, "onstart", "SwimFire", "easetype", iTween.EaseType.linear, "oncomplete", "DashPlayerSelect"));
	}

	/// <summary>
	/// Diagonal dash from beyond the left edge at the top to beyond the right edge at the bottom.
	/// With a width of 1920, -1920 / 3 is -640 and 1920 / 3 * 4 is 2560, so both ends lie outside
	/// the screen.
	/// </summary>
	private void impact_vertical_left_down()
	{
		state = state_run_impact_left_down;
		SetArrowActive(2.5f, 135f);
		FireControl(string.Empty);
		base.transform.eulerAngles = new Vector3(0f, 135f, 0f);
		ChangeAngle(135f);
		Vector3[] dashPath = new Vector3[2];
		dashPath[0] = cameramain.ScreenToWorldPoint(new Vector3(-Screen.width / 3, Screen.height, playerz + 15f));
		dashPath[1] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 3 * 4, 0f, playerz + 15f));
		iTween.MoveTo(base.gameObject, iTween.Hash("delay", 1, "path", dashPath, "movetopath", false, "orienttopath", true, "time", 4, "onstart", "SwimFire", "oncomplete", "DashPlayerSelect", "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Mirror of the left-down dash: from beyond the right edge at the top to beyond the left edge
	/// at the bottom.
	/// </summary>
	private void impact_vertical_right_down()
	{
		Vector3 eulerAngles = new Vector3(0f, -135f, 0f);
		SetArrowActive(-2.5f, -135f);
		FireControl(string.Empty);
		base.transform.eulerAngles = eulerAngles;
		ChangeAngle(-135f);
		state = state_run_impact_right_down;
		Vector3[] dashPath = new Vector3[2];
		dashPath[0] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 3 * 4, Screen.height, playerz + 15f));
		dashPath[1] = cameramain.ScreenToWorldPoint(new Vector3(-Screen.width / 3, 0f, playerz + 15f));
		iTween.MoveTo(base.gameObject, iTween.Hash("delay", 1, "path", dashPath, "movetopath", false, "orienttopath", true, "time", 4, "onstart", "SwimFire", "oncomplete", "DashPlayerSelect", "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Dashes from beyond the left edge at the bottom to beyond the right edge at the top in 3
	/// seconds.
	/// </summary>
	private void impact_vertical_left_up()
	{
		Vector3 eulerAngles = new Vector3(0f, 45f, 0f);
		SetArrowActive(-2.5f, 45f);
		FireControl(string.Empty);
		base.transform.eulerAngles = eulerAngles;
		ChangeAngle(45f);
		state = state_run_impact_left_up;
		Vector3[] dashPath = new Vector3[2];
		dashPath[0] = cameramain.ScreenToWorldPoint(new Vector3(-Screen.width / 3, 0f, playerz + 15f));
		dashPath[1] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 3 * 4, Screen.height, playerz + 15f));
		iTween.MoveTo(base.gameObject, iTween.Hash("delay", 1, "path", dashPath, "movetopath", false, "orienttopath", true, "time", 3, "onstart", "SwimFire", "oncomplete", "DashPlayerSelect", "easetype", iTween.EaseType.linear));
	}

	private void impact_vertical_right_up()
	{
		Vector3 eulerAngles = new Vector3(0f, 315f, 0f);
		SetArrowActive(2.5f, -45f);
		FireControl(string.Empty);
		base.transform.eulerAngles = eulerAngles;
		ChangeAngle(315f);
		state = state_run_impact_right_up;
		Vector3[] dashPath = new Vector3[2];
		dashPath[0] = cameramain.ScreenToWorldPoint(new Vector3(Screen.width / 3 * 4, 0f, playerz + 15f));
		dashPath[1] = cameramain.ScreenToWorldPoint(new Vector3(-Screen.width / 3, Screen.height, playerz + 15f));
		iTween.MoveTo(base.gameObject, iTween.Hash("delay", 1, "path", dashPath, "movetopath", false, "orienttopath", true, "time", 3, "onstart", "SwimFire", "oncomplete", "DashPlayerSelect", "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// The onstart callback of each dash: it turns the weapons off and the shield effect on for the
	/// move.
	/// </summary>
	private void SwimFire()
	{
		FireControl(string.Empty);
		OnStartFengDun();
	}

	/// <summary>
	/// Shows the arrow only when Arrow.Instance is set; the log line runs either way.
	/// </summary>
	private void SetArrowActive(float x, float angle)
	{
		if (Arrow.Instance)
		{
			Arrow.Instance.Active(x, angle);
		}
		Debug.Log("--------SetArrowActive----------angle:" + angle);
	}

	/// <summary>
	/// Shows ArrowBoss at screen point x, y; the world point keeps the arrow's own y, and its z is
	/// reduced by 2.
	/// </summary>
	private void SetArrowActive(float x, float y, float angle)
	{
		ArrowBoss.Instance.gameObject.SetActive(value: true);
		Vector3 position = cameramain.ScreenToWorldPoint(new Vector3(x, y, playerz + 15f));
		position.y = ArrowBoss.Instance.transform.position.y;
		position.z -= 2f;
		ArrowBoss.Instance.transform.position = position;
	}

	/// <summary>
	/// The oncomplete callback of every dash. hitCount goes from 0 to 1 for the left-down dash and
	/// from 1 to 2 for the right-down dash. On the next call it is 2, so it resets to 0 and the
	/// boss returns; health at or below zero makes the boss return at once.
	/// </summary>
	private void DashPlayerSelect()
	{
		Debug.Log("----------DashPlayerSelect-----------");
		ChangeAngle(180f);
		if (Boss.HealthPoint <= BossHPStart * 0f)
		{
			return_screen();
		}
		else if (hitCount < 2)
		{
			hitCount++;
			switch (hitCount)
			{
			case 1:
				impact_vertical_left_down();
				break;
			case 2:
				impact_vertical_right_down();
				break;
			case 3:
				impact_vertical_up();
				break;
			case 4:
				impact_vertical_left_up();
				break;
			case 5:
				impact_vertical_right_up();
				break;
			}
		}
		else
		{
			hitCount = 0;
			return_screen();
		}
	}

	/// <summary>
	/// Turns every weapon off, then turns on the one mapped to name. An empty or unknown name
	/// leaves all of them off, and fireName keeps the name in either case.
	/// </summary>
	private void FireControl(string name)
	{
		fireName = name;
		for (int i = 0; i < FireList.Count; i++)
		{
			FireList[i].SetFire(value: false);
		}
		if (name == "rocket")
		{
			FireList[2].SetFire(value: true);
		}
		else if (name == "aim")
		{
			FireList[4].SetFire(value: true);
		}
		else if (name == "laser")
		{
			FireList[0].SetFire(value: true);
		}
		else if (name == "follow")
		{
			FireList[1].SetFire(value: true);
		}
		else if (name == "yulin")
		{
			FireList[3].SetFire(value: true);
		}
		else if (name == "middle")
		{
			FireList[5].SetFire(value: true);
		}
		else if (name == "left")
		{
			FireList[6].SetFire(value: true);
		}
		else if (name == "middle2")
		{
			FireList[7].SetFire(value: true);
		}
		else if (name == "right")
		{
			FireList[8].SetFire(value: true);
		}
		else if (name == "rolling")
		{
			FireList[9].SetFire(value: true);
		}
	}
}
