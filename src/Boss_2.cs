/*
 * Runs a two-phase boss fight from Update: a robot phase while BodyState is "superRobot" and a fly
 * phase once it becomes "superFly". Both phases share one int state machine (state, stepAction,
 * durationTime), in which a step starts an animation or a motion, counts its time down each frame,
 * then hands over to the next state. FireControl is the single gate for the guns in FireList: it
 * closes them all and reopens at most one by name. Fractions of the HP read in Start drive the
 * switches: below 70% the body explodes into the fly phase, and at 40% the texture and maoyan
 * effects change once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boss_2 : MonoBehaviour
{
	// boss1状态
	#region boss1 state

	// robot 状态			robot attack 
	private const int shot_zhankai = -1;		//	zhankai
	/// <summary>
	/// Values held in state and stateNext. SuperRobot switches on the arm-sweep states and
	/// DestroyBody; SuperFly switches on FlySky and on shot_ToRight, which the fly phase reuses as
	/// its firing-loop state.
	/// </summary>
	private const int shot_xuanzhuan = 0;		//	xuanzhuan
	private const int shot_laser = 1;			//	none
	private const int shot_ToLeft = 2;			//	middleToLeft
	private const int shot_ToRight = 3;			//	middleToRight
	private const int shot_RightToMiddle = 4;	//	rightToMiddle	
	private const int shot_LeftToMiddle = 5;	//	leftToMiddle
	private const int shot_wait = 6;

	private const int DestroyBody = 7;

	// fly 状态			fly attack
	private const int FlySky = 8;
	private const int FlyFire = 9;

	#endregion
	/// <summary>
	/// Smoke effect passed to SystemControl.GetObject at the boss position, once from RuchangMaoYan
	/// after the entry delay and again when the zhankai case begins.
	/// </summary>
	public ParticleSystem yan;
	/// <summary>
	/// Seconds Start waits, through Invoke, before calling RuchangMaoYan.
	/// </summary>
	public float RuChangMaoYanYanChi;
	/// <summary>
	/// Hidden in Awake; Maoyan activates and plays them only once health has fallen to 40% of the
	/// starting value.
	/// </summary>
	public List<ParticleSystem> maoyan = new List<ParticleSystem>();
	/// <summary>
	/// Start shifts each point's StartPos by the same offset as the main camera before calling
	/// GetPath; FireControl("xiaofeiji") calls CreateEnemys on each of them.
	/// </summary>
	public TriggerPoint[] m_Points_XiaoFeiJI;
	/// <summary>
	/// Texture that ChangeTexture puts on every renderer whose material instance is named
	/// "shangshen (Instance)".
	/// </summary>
	public Texture shangshenps;
	/// <summary>
	/// Set by ChangeTexture, so Update's 40% check swaps the texture and starts maoyan a single
	/// time even though HP stays below the mark.
	/// </summary>
	bool changed=false;
	
	void ChangeTexture()
	{
		// Reading r.material gives each renderer its own material instance, whose name carries
		// Unity's " (Instance)" suffix; that is why the comparison includes the suffix, and why
		// the change affects these renderers rather than the shared material asset.
		Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in rends)
		{
			Material material = r.material;
			if (material.name.Equals("shangshen (Instance)"))
			{
				material.mainTexture = shangshenps;
			}
		}
		changed = true;
		Maoyan();
	}
	
	public void Maoyan()
	{
		// Activation has to come before Play, because Awake deactivated these objects.
		foreach(ParticleSystem ps in maoyan)
		{
			ps.gameObject.SetActive(true);
			ps.Play();
		}
	}
	#region FrameWork

	/// <summary>
	/// Caches the legacy animation states by name and sets their playback speeds. These speeds also
	/// set the robot phase timings, because step durations are computed as length / speed: a 2 s
	/// clip at speed 0.5 lasts 4 s. A clip missing from the list leaves its field null.
	/// </summary>
	public void Awake()
	{
		// Effects start hidden so that only Maoyan, at 40% health, reveals them.
		foreach (ParticleSystem ps in maoyan)
		{
			ps.gameObject.SetActive(false);
		}
		foreach (AnimationState state in animation)
		{
			if (state.name == "zhankai")
			{
				Ani_zhangkai = state;
				Ani_zhangkai.speed = 0.5f;
			}
			else if (state.name == "fire")
			{
				Ani_fire = state;
				Ani_fire.speed = 0.3f;
			}
			else if (state.name == "xuanzhuan")
			{
				Ani_xuanzhuan = state;
				Ani_xuanzhuan.speed = 0.2f;
				Ani_xuanzhuan.layer = 1;	// 在第一动作层，保证优先级（1=> 前层0，第一层动作。）
			}
			else if (state.name == "midToRight")
			{
				Ani_midToRight = state;
				Ani_midToRight.speed = 0.2f;
			}
			else if (state.name == "rightToMid")
			{
				Ani_rightToMid = state;
				Ani_rightToMid.speed = 0.2f;
			}
			else if (state.name == "midToLeft")
			{
				Ani_midToLeft = state;
				Ani_midToLeft.speed = 0.2f;
			}
			else if (state.name == "leftToMid")
			{
				Ani_leftToMid = state;
				Ani_leftToMid.speed = 0.2f;
			}
			else if (state.name == "taitou")
			{
				Ani_TaiTou = state;
				Ani_TaiTou.speed = 0.65f;
			}
			else if (state.name == "headFall")
			{
				Ani_HeadFall = state;
				Ani_HeadFall.speed = 0.4f;
			}
			else if (state.name == "headUp")
			{
				Ani_HeadUp = state;
				Ani_HeadUp.speed = 0.2f;
			}
			else if (state.name == "headFire")
			{
				Ani_HeadFire = state;
				Ani_HeadFire.speed = 0.3f;
			}
			else if (state.name == "bodyAnim")
			{
				// bodyAnim only has its speed changed; no field keeps this state.
				state.speed = 0.3f;
			}
		}
	}

	/// <summary>
	/// Aligns the main camera and the player with the scene camera, registers the boss parts as
	/// enemies, records the starting HP and arms the opening sequence. The robot steps that follow
	/// read the clip lengths of the states cached in Awake.
	/// </summary>
	private void Start()
	{
		cameraMain = SystemControl.instance.CameraMain;
		cameraScence = SystemControl.instance.CameraScence;
		playerz = cameraMain.WorldToScreenPoint(SystemControl.instance.Player.transform.position).z;	// 计算人体到2D屏幕的距离

		// Opening sequence: the zhankai case counts delayTime down for 6.5 s before its taitou
		// step runs.
		state = shot_zhankai;
		delayTime = 6.5f;
		// 融合层动作*-        -*
		animation["fire"].AddMixingTransform(hand);
		// 融合层动作*-        -*

		stepAction = 1;

		// 场景调整
		Vector3 cScence = cameraScence.WorldToScreenPoint(transform.position);
		// The boss's screen point in the scene camera is turned back into a world point through
		// Camera.main. The difference from the boss position is how far the main camera is moved,
		// so that the boss ends up at the same screen point in both views.
		Vector3 mainPos = Camera.main.ScreenToWorldPoint(cScence);
		Vector3 cameraOffset = transform.position - mainPos;

		// main camera
		cameraMain.transform.position += cameraOffset;
		// Registers every bossControls entry in SystemControl's Enemys list.
		SystemControl.instance.Enemys.AddRange(bossControls);
		Boss = SystemControl.instance.bossControl;
		// Base value for the thresholds. With 1000 HP the body breaks apart below 700 (ChangeToFly
		// uses a strict comparison), and the texture changes at 400 or below (Update).
		BossHPStart = Boss.HealthPoint;
		// 开始状态
		BodyState = "superRobot";
		// 火力
		fireState = "fireToLeft";

		// 关卡中，距离不同，z值有偏移，需调整，
		// 1
		// 由于boss1中部分物体的z值为正负，需要调整摄像机的位置，使boss的z=0（从cScene转换到main，z值相同），再用boss的z值 计算 main和player的偏移。
		float moveOffsetZ;
		// 1
		Vector3 pos = SystemControl.instance.CameraMain.transform.position;
		// Moves the main camera to the scene camera's z and pushes the player by the same delta,
		// so the player keeps its z distance to the main camera. For example, scene z -10 and main
		// z -30 give +20 for both.
		moveOffsetZ = SystemControl.instance.CameraScence.transform.position.z - SystemControl.instance.CameraMain.transform.position.z;
		pos.z = SystemControl.instance.CameraScence.transform.position.z;
		SystemControl.instance.CameraMain.transform.position = pos;

		Vector3 playerPos = SystemControl.instance.Player.transform.position;
		playerPos.z += moveOffsetZ;
		SystemControl.instance.Player.transform.position = playerPos;

		SystemControl.instance.InitScreenPos();
		// end

		// trace point
		int pointNum = m_Points_XiaoFeiJI.Length;
		// Trigger points get the same cameraOffset as the main camera, and their paths are built
		// with GetPath only after the shift.
		for (int i = 0; i < pointNum; i++)
		{
			m_Points_XiaoFeiJI[i].StartPos += cameraOffset;
			m_Points_XiaoFeiJI[i].GetPath();
		}

		// no fire in the beginning
		SystemControl.instance.Player.GetComponent<PlayerFireControl>().SetFire(false);
		// The player's position is set in local space. Its firing stays off until the zhankai
		// sequence ends, and it can move from the taitou step on.
		SystemControl.instance.Player.transform.localPosition = new Vector3(0f,-26f,57f);
		// RuchangMaoYan runs once, RuChangMaoYanYanChi seconds after Start.
		Invoke("RuchangMaoYan", RuChangMaoYanYanChi);
	}

	public void RuchangMaoYan()
	{
		SystemControl.GetObject(yan, transform.position, new Quaternion(0, 0, 0, 0));
	}
	
	/// <summary>
	/// Per-frame entry point. Once HP reaches zero it only closes the guns; otherwise it checks the
	/// 40% texture mark and runs the phase named by BodyState.
	/// </summary>
	private void Update()
	{
		if (Boss.HealthPoint <= 0f)
		{
			// fireName starts null and FireControl sets it to empty, so the guns are closed on the
			// first dead frame and the call isn't repeated after that.
			if (fireName != string.Empty)
			{
				FireControl(string.Empty);
			}
		}
		else
		{
			if (Boss.HealthPoint <= BossHPStart * 0.4f && !changed)
			{
				ChangeTexture();
			}
			if (BodyState == "superRobot")
			{
				SuperRobot();
			}
			else if (BodyState == "superFly")
			{
				if (!animation.IsPlaying("headFall") && !animation.IsPlaying("headFire"))
				{
					
				}
				// WeiYanArm runs after SuperFly, so the arm flame velocity follows the yaw that
				// SuperFly's rotation has just produced this frame.
				SuperFly();
				WeiYanArm();
			}
		}
	}
	#endregion

	#region AnimAndFire
	// AnimAction
	private void AnimAction(string anim, string fire)
	{
		// An empty fire name still reaches FireControl and so closes every gun; only "no" leaves
		// the current guns as they are.
		animation.Play(string.Empty + anim);
		if (fire != "no")
		{
			FireControl(string.Empty + fire);
		}
	}
	
	#region 炮口控制
	/// <summary>
	/// Gun slots addressed by FireControl: names map to indices 0–11 (zuoxuan1 → 0, guding → 6,
	/// feixing3 → 10, xiaofeiji → 11), so every name needs at least 12 entries to work.
	/// </summary>
	[SerializeField]
	public List<BossFireControl> FireList = new List<BossFireControl>();
	// FireControl
	// 状态：手臂运动  2+2+2=6			
	// 1	zhankai				(curState)						OK
	// 2	fire				(future State)					OK
	// 3	left to right
	// 4	right to left
	// 5	right to middle
	// 6	left to middle
	// 
	// 状态：高处飞行4个动画
	// 7	fei(x.anim & fly.anim)
	// 8	fei(x.anim & fly.anim)
	// 9	fei(x.anim & fly.anim)
	// 10	fei(x.anim & fly.anim)
	//						feixing, feixing1, feixing2, feixing3
	// 状态：炸弹爆炸
	// 11	baozha, (qianxing. anim, anim)
	private void FireControl(string name)
	{
		// Recorded so that Update can tell whether the guns still need closing once the boss is
		// dead.
		fireName = name;
		#region 1.关闭炮口控制
		// Every gun is closed first, so at most one stays open; an empty or unknown name leaves
		// them all closed.
		int FireListNum = FireList.Count;
		for (int i = 0; i < FireListNum; i++)
		{
			FireList[i].SetFire(false);	// 炮口控制
		}
		#endregion
		#region 2.打开炮口
		if (name == "zuoxuan1")
		{
			FireList[0].SetFire(true);
		}
		else if (name == "youxuan1")
		{
			FireList[1].SetFire(true);
		}
		else if (name == "huizhong1")
		{
			FireList[2].SetFire(true);
		}
		else if (name == "youxuan2")
		{
			FireList[3].SetFire(true);
		}
		else if (name == "zuoxuan2")
		{
			FireList[4].SetFire(true);
		}
		else if (name == "huizhong2")
		{
			FireList[5].SetFire(true);
		}
		else if (name == "guding")
		{
			Debug.Log("-----------guding-----------------");
			FireList[6].SetFire(true);
		}
		else if (name == "feixing")
		{
			FireList[7].SetFire(true);
		}
		else if (name == "feixing1")
		{
			FireList[8].SetFire(true);
		}
		else if (name == "feixing2")
		{
			FireList[9].SetFire(true);
		}
		else if (name == "feixing3")
		{
			FireList[10].SetFire(true);
		}
		else if (name == "xiaofeiji")
		{
			// Besides opening its gun, xiaofeiji spawns enemies from every trigger point shifted
			// in Start.
			FireList[11].SetFire(true);
			// TriggerPoint m_Points
			int pointNum = m_Points_XiaoFeiJI.Length;
			for (int i = 0; i < pointNum; i++)
			{
				m_Points_XiaoFeiJI[i].CreateEnemys();
			}
		}
		#endregion
	}
	#endregion
	#region 动作状态
	// 进入状态2，需2个bodybool,	OK		！！
	//		1	能攻击时，飞人要停顿，设为false, 再转为true
	//		iTweenPath move之后转bool
	// 右
	// FireList[0]	宽度 70  中右 1.6
	// FireList[1]	宽度 50  中右 0.8
	// 左
	// FireList[3]	宽度 50  中右 0.8
	// FireList[4]	宽度 70  中右 1.6
	#endregion

	// 血量低于七成时，机器人解体转为飞人
	private void ChangeToFly()
	{
		// The state check stops a second entry, and the 70% mark is strict. This runs only when
		// shot_wait hands over to shot_ToRight or shot_ToLeft, so a drop during a sweep takes
		// effect after the arm has returned to the middle.
		if (state != DestroyBody && Boss.HealthPoint < BossHPStart * 0.7)
		{
			animation.Stop();
			bossControls[1].status = BodyStatus.invincible;
			state = DestroyBody;
			FireControl(string.Empty);
			// Zero lets DestroyBody set off its first explosion on the next frame.
			durationTime = 0;
		}
	}

	//=======  Robot  =================================================================================
	void SuperRobot()
	{
		// Each case uses stepAction as its sub-step and durationTime as the countdown of the
		// current step. The sub-step that starts a clip sets durationTime to the clip's length /
		// speed, so the next sub-step waits until the clip is done.
		switch (state)
		{
		#region zhankai  -1
			case shot_zhankai:
				// Entry sequence: delayTime runs out first, then taitou plays, then zhankai, each
				// for its length / speed. After that the robot spends 1 s in shot_wait, aimed at
				// shot_ToRight, with its body hittable and the player's fire on.
				if (delayTime <= 0)
				{
					if (stepAction == 1 && durationTime <= 0)
					{
						// 展开爆炸烟雾
						SystemControl.GetObject(yan, transform.position, new Quaternion(0, 0, 0, 0));

						// taitou
						durationTime = Ani_TaiTou.length / Ani_TaiTou.speed;
						// The empty fire name closes all guns while the head rises; the boss UI
						// and player movement come on at the same step.
						AnimAction("taitou", string.Empty);
						// UI prefab 上身体血槽显示
						SystemControl.instance.mGameUIControl.ShowUI();
						SystemControl.instance.ShowBossHPPrg();
						// 动作与boss同时进行
						SystemControl.instance.Player.GetComponent<InputControl>().canMove = true;
						stepAction = 2;
					}
					else if(stepAction == 2 && durationTime <= 0)
					{
						// zhankai
						durationTime = Ani_zhangkai.length / Ani_zhangkai.speed;
						AnimAction("zhankai", string.Empty);
						stepAction = 3;
					}
					
					// This check runs in the same frame as the sub-steps above, so a freshly set
					// durationTime is reduced right away by the else branch.
					if (durationTime <= 0 && stepAction == 3)
					{
						stepAction = 1;
						state = shot_wait;				// wait 状态
						stateNext = shot_ToRight;
						durationTime = 1;
						// 身体可被击中
						bossControls[1].status = BodyStatus.canBeHit;
						SystemControl.instance.Player.GetComponent<PlayerFireControl>().SetFire(true);
					}
					else
					{
						durationTime -= Time.deltaTime;
					}
				}
				else
				{
					delayTime -= Time.deltaTime;
				}
				break;
			#endregion
		#region wait(middleToRight)	6-3
			case shot_wait:
				// First frame of the wait: fire restarts at speed 0.3 and the gun named in
				// waitFire opens. After a sweep with WaitTime 0, the countdown is already zero, so
				// the wait lasts a single frame.
				if (stepAction == 1)
				{
					Ani_fire.speed = 0.3f;
					animation.Play("fire");
					FireControl(waitFire);
					stepAction = stepAction + 1;
				}
				if (durationTime <= 0)
				{
					stepAction = 1;
					// 切换状态
					state = stateNext;
					// Only these two targets test the 70% mark, and ChangeToFly may replace the
					// state just set with DestroyBody.
					if (state == shot_ToRight || state == shot_ToLeft)
					{
						ChangeToFly();
					}
				}
				else
				{
					durationTime -= Time.deltaTime;
					// 炸膛处理
					if (!animation.IsPlaying("fire"))
					{
						// Restarts fire whenever it stops, so the clip loops for the whole wait.
						animation.Play("fire");
					}
				}
				break;
				#endregion
		#region middleToRight	3-4
			case shot_ToRight:
				// AnimFireAction is one shared object. Each sweep case fills it only on its first
				// sub-step, the same frame in which RobotFire starts the clip, and later frames
				// reuse it unchanged.
				if (stepAction == 1)
				{
					AnimFireAction.Anim = Ani_midToRight;
					AnimFireAction.AnimFireName = "zuoxuan1";
					AnimFireAction.Wait = true;
					AnimFireAction.WaitFireName = string.Empty;
					AnimFireAction.WaitTime = 0;
					AnimFireAction.state = shot_RightToMiddle;
				}
				RobotFire(AnimFireAction);
				break;
			#endregion
		#region rightToMiddle	4-2
			case shot_RightToMiddle:
				if (stepAction == 1)
				{
					AnimFireAction.Anim = Ani_rightToMid;
					AnimFireAction.AnimFireName = "youxuan1";
					AnimFireAction.Wait = true;
					AnimFireAction.WaitFireName = string.Empty;
					AnimFireAction.WaitTime = 0;
					// fireState picks the next sweep and flips here and in LeftToMiddle. Starting
					// from fireToLeft, the arm runs right, back, left, back, left, back, right,
					// back, right, back, then repeats from the first left sweep.
					if (fireState == "fireToLeft")
					{
						AnimFireAction.state = shot_ToLeft;
					}
					else if (fireState == "fireToRight")
					{
						AnimFireAction.state = shot_ToRight;		// 上条重复，进入下一个动作
						fireState = "fireToLeft";
					}
				}
				RobotFire(AnimFireAction);
				break;
			#endregion
		#region middleToLeft	3-2
			case shot_ToLeft:
				if (stepAction == 1)
				{
					AnimFireAction.Anim = Ani_midToLeft;
					AnimFireAction.AnimFireName = "zuoxuan2";
					AnimFireAction.Wait = true;
					AnimFireAction.WaitFireName = string.Empty;
					AnimFireAction.WaitTime = 0;
					AnimFireAction.state = shot_LeftToMiddle;
				}
				RobotFire(AnimFireAction);
				break;
			#endregion
		#region leftToMiddle	4-3
			case shot_LeftToMiddle:
				if (stepAction == 1)
				{
					AnimFireAction.Anim = Ani_leftToMid;
					AnimFireAction.AnimFireName = "huizhong1";
					AnimFireAction.Wait = true;
					AnimFireAction.WaitFireName = "guding";
					AnimFireAction.WaitTime = 7;
					// Coming back from the left adds a 7 s wait with the guding gun open before
					// the next sweep starts.
					if (fireState == "fireToLeft")
					{
						AnimFireAction.state = shot_ToLeft;
						fireState = "fireToRight";
					}
					else if (fireState == "fireToRight")
					{
						AnimFireAction.state = shot_ToRight;
					}
				}
				RobotFire(AnimFireAction);
				break;
			#endregion
		#region destory boby
			case DestroyBody:
				// Explosion chain, advanced each time the countdown ends. BombBody entries 0–3 get
				// the small effect 0.5 s apart, and later entries the super effect 0.8 s apart.
				// When the list is used up the body switches to flight. BombBody needs at least
				// four entries.
				if (durationTime <= 0)
				{
					if (ExplosionNum <= 3)
					{
						SystemControl.GetObject(BossExplosion, BombBody[ExplosionNum].transform.position, BossExplosion.transform.rotation);
						durationTime = 0.5f;
						ExplosionNum += 1;
						SystemControl.instance.CameraScence.GetComponent<CameraControl>().ShakeSmall(1f);
					}
					else if (ExplosionNum < BombBody.Count)
					{
						// Each super explosion also replays headFall and restarts the FlyHead path
						// from where the head is now, so with six entries both happen twice.
						SystemControl.GetObject(BossExplosionSuper, BombBody[ExplosionNum].transform.position, BossExplosionSuper.transform.rotation);
						durationTime = 0.8f;
						ExplosionNum += 1;
						SystemControl.instance.CameraScence.GetComponent<CameraControl>().ShakeBig(2f);
						
						// 动画
						AnimAction("headFall", string.Empty);
						
						
						// 动画 body error
						MusicManager.Instance.Play("game_bossseparate");
						Vector3[] path = GetPath(FlyHead, "headFly");
						// A 3.5 s linear move along the headFly path, shifted by GetPath to begin
						// at the head's current position.
						iTween.MoveTo(FlyHead.gameObject, iTween.Hash("path", path, "movetopath", false, "time", 3.5f, "easetype", iTween.EaseType.linear, "orienttopath", false));
					}
					else
					{
						// Final step: the legs hide, every flame emitter is activated, the head
						// shrinks to 80% of its scale, and FlySky takes over after a 2.5 s
						// countdown.
						int legNum = LegHideList.Count;
						for (int i = 0; i < legNum; i++)
						{
							LegHideList[i].gameObject.SetActive(false);
						}
						int flyNum = sfxFlyList.Length;
						for (int i = 0; i < flyNum; i++)
						{
							sfxFlyList[i].gameObject.SetActive(true);		// 喷火粒子气流效果
						}
						
						Vector3 headScale = FlyHead.transform.localScale;
						headScale *= 0.8f;
						FlyHead.transform.localScale = headScale;
					
						BodyState = "superFly";
						durationTime = 2.5f;
						state = FlySky;
					}
				}
				else
				{
					durationTime -= Time.deltaTime;
				}
				break;
			#endregion
		}
	}

	// 获得相对路径（iTween.MoveTo path is sb's relative position）
	private Vector3[] GetPath(GameObject body, string name)
	{
		// Rebuilds the named path so that it starts at the body's current position. Each entry is
		// pos + nodes[i] - nodes[0], with the offsets read from the second GetPath result.
		Vector3[] path = iTweenPath.GetPath(name);
		Vector3 pos = body.transform.position;
		Vector3[] nodes = iTweenPath.GetPath(name);
		for (int i = 0; i < nodes.Length; i++)
		{
			path[i] = pos + nodes[i] - nodes[0];
		}
		// Robot头部飞行
		return path;
	}
	
	#region 身体状态，机器人与飞人
	// 变化主体前的boss状态
	public List<GameObject> LegHideList = new List<GameObject>();
	
	//[0], [1], [2]为BossState控制类
	public BossControl[] bossControls;
	/// <summary>
	/// Only the middle part (index 1) can be hit, while 0 and 2 are invincible. Called when the fly
	/// phase reaches its firing loop and each time that loop restarts.
	/// </summary>
	private void BodyCanbeHit()
	{
		bossControls[0].status = BodyStatus.invincible;
		bossControls[1].status = BodyStatus.canBeHit;
		bossControls[2].status = BodyStatus.invincible;
	}
	private void BodyNotBeHit()
	{
		bossControls[0].status = BodyStatus.notBeHit;
		bossControls[1].status = BodyStatus.notBeHit;
		bossControls[2].status = BodyStatus.notBeHit;
	}
	#endregion
	// RobotState  
	private void RobotFire(AnimAndFire AnimFireAction)
	{
		if (stepAction == 1)
		{
			// First call of a sweep. The countdown is the clip length divided by its speed, so a 3
			// s midToRight clip at speed 0.2 takes 15 s.
			durationTime = AnimFireAction.Anim.length / AnimFireAction.Anim.speed;
			
			AnimAction(AnimFireAction.Anim.name, AnimFireAction.AnimFireName);		// 播放动作 开启炮口
			
			stepAction += 1;
		}
		// When the clip's time is up, stepAction returns to 1 so the next state starts fresh. With
		// Wait set, the WaitTime, WaitFireName and target state are copied and pass through
		// shot_wait first.
		if (durationTime <= 0)
		{
			stepAction = 1;
			if (AnimFireAction.Wait)
			{
				state = shot_wait;				// wait 状态
				durationTime = AnimFireAction.WaitTime;
				waitFire = AnimFireAction.WaitFireName;
				stateNext = AnimFireAction.state;
			}
			else
			{
				state = AnimFireAction.state;
			}
		}
		else
		{
			durationTime -= Time.deltaTime;
		}
	}
	#endregion
	//======  Fly  ==========  =================================================================================
	#region 飞人方法
	// 只飞行方法
	private void SuperFly()
	{
		// The bomb flame ramp runs on every fly frame, whatever the state.
		WeiYanBum();
		switch (state)
		{
			#region FlySky
			case FlySky:			//武器装载
				// Waits 2.5 s after the body breaks, then raises the bomb flame's velocity by 20
				// per second in y and 15 in z until y reaches -2; from y = -40 that takes 1.9 s.
				// Then the flame hides, only the middle part becomes hittable and the firing loop
				// starts at sub-step 1.
				if (durationTime <= 0)
				{
					Vector3 velocity = sfxFlyList[2].worldVelocity;
					velocity.y += 20 * Time.deltaTime;
					velocity.z += 15 * Time.deltaTime;		// 跟据动画调整
					sfxFlyList[2].worldVelocity = velocity;
					if (sfxFlyList[2].worldVelocity.y >= -2)
					{
						sfxFlyList[2].gameObject.SetActive(false);
						BodyCanbeHit();
						state = shot_ToRight;
						stepAction = 1;
					}
				}
				else
				{
					durationTime -= Time.deltaTime;
				}
				break;
			#endregion
			#region FlyFire	
			case shot_ToRight:
				#region 炮台休息时间bool
				// Remaining move and rotate time summed over all axes. The next flight step is
				// loaded only once all of it is used up; delay times are not part of the sum.
				float bodyTimeTatol = bodyMoveTime.x + bodyMoveTime.y + bodyMoveTime.z
				+ bodyRotateTime.x + bodyRotateTime.y + bodyRotateTime.z;
				// Gun timer. flyFireTime starts at zero, so feixing opens on the first loop frame;
				// then feixing1, feixing2 and feixing3 follow 4.5 s apart, for a full cycle of 18
				// s. Each call closes the gun opened before it.
				if (flyFireTime <= 0)
				{
					if (flyFireStep == 1)
					{
						FireControl("feixing");
						flyFireTime = 4.5f;
						flyFireStep += 1;
					}
					else if (flyFireStep == 2)
					{
						FireControl("feixing1");
						flyFireTime = 4.5f;
						flyFireStep += 1;
					}
					else if (flyFireStep == 3)
					{
						FireControl("feixing2");
						flyFireTime = 4.5f;
						flyFireStep += 1;
					}
					else if (flyFireStep == 4)
					{
						FireControl("feixing3");
						flyFireTime = 4.5f;
						flyFireStep = 1;
					}
				}
				else
				{
					flyFireTime -= Time.deltaTime;
				}
				#endregion
	// 飞行效果
				if (bodyTimeTatol <= 0)
				{
					// Flight script. Each step sets per-axis speeds and times, which
					// FlyBodyMoveRotate plays out over the next frames; the frame that loads a
					// step moves nothing. Step 1 moves x by 2.5 × 2.28 = 5.7 and z by 1.1 × 3.0 =
					// 3.3, and turns for 0.6 s at -3 degrees per second about world z.
					if (stepAction == 1)
					{
						// Stored on each pass through step 1, so that steps 14 and 31 can fly back
						// to it.
						flyPositionStart = transform.position;		// 返回
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(2.5f, 0.0f, 1.1f);
						bodyMoveTime = new Vector3(2.28f, 0.0f, 3.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0.0f, 0.0f, -3.0f);
						bodyRotateTime = new Vector3(0.0f, 0.0f, 0.6f);
						stepAction += 1;
					}
					else if (stepAction == 2)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0f, 0f, 0f);
						bodyMoveTime = new Vector3(0f, 0f, 0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0.0f, 0.0f, 3.0f);
						bodyRotateTime = new Vector3(0.0f, 0.0f, 1f);
						stepAction += 1;
					}
					else if (stepAction == 3)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(-2.5f, 0.0f, -1.1f);
						bodyMoveTime = new Vector3(2.888f, 0.0f, 3.8f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0.0f, 0.0f, 2f);
						bodyRotateTime = new Vector3(0.0f, 0.0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 4)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0.8f, 0.3f, 0.8f);
						bodyMoveTime = new Vector3(2.7f, 0.9f, 2.7f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(-5f, 0.0f, -5f);
						bodyRotateTime = new Vector3(0.3f, 0.0f, 0.5f);
						stepAction += 1;
					}
					else if (stepAction == 5)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(-2.5f, 0.0f, -1.0f);
						bodyMoveTime = new Vector3(2.736f, 0.0f, 3.6f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(4f, 0.0f, 0f);
						bodyRotateTime = new Vector3(0.6f, 0.0f, 0f);
						stepAction += 1;
					}
					else if (stepAction == 6)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0f, -1.2f, 0f);
						bodyMoveTime = new Vector3(0.0f, 0.6f, 0.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(-4f, 0.0f, 0f);
						bodyRotateTime = new Vector3(0.6f, 0.0f, 0f);
						stepAction += 1;
					}
					else if (stepAction == 7)
					{
						bodyMoveDelayTime = new Vector3(1f, 1f, 1f);
						bodyMoveSpeed = new Vector3(2.5f, 0.0f, 1f);
						bodyMoveTime = new Vector3(1.98f, 0.0f, 3.3f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(-3f, 0.0f, -4f);
						bodyRotateTime = new Vector3(0.8f, 0.0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 8)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(-2.8f, 0.0f, 2.1f);
						bodyMoveTime = new Vector3(2.6f, 0.0f, 2.6f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 5f);
						bodyRotateTime = new Vector3(0f, 0f, 1.1f);
						stepAction += 1;
					}
					else if (stepAction == 9)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0f, 0f, -1.6f);
						bodyMoveTime = new Vector3(0.0f, 0.0f, 2.4f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 1.1f);
						stepAction += 1;
					}
					else if (stepAction == 10)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(2.3f, 0.0f, -0.6f);
						bodyMoveTime = new Vector3(2.9f, 0.0f, 2.9f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 11)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0.9f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 0.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 2.5f);
						bodyRotateTime = new Vector3(0f, 0f, 1.6f);
						stepAction += 1;
					}
					else if (stepAction == 12)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(2.3f, 0.0f, -0.6f);
						bodyMoveTime = new Vector3(2.9f, 0.0f, 2.9f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 13)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0.9f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 0.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 14)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0.0f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 1.6f, 1.6f);
						// Homing step. Speed is the remaining distance divided by 1.6 s, and
						// DirectionFrameActionTime moves for exactly 1.6 s, so the body lands on
						// flyPositionStart. For example, start x 0 and current x 4 give -2.5 per
						// second.
						bodyMoveSpeed.x = (flyPositionStart.x - transform.position.x)/bodyMoveTime.x;
						bodyMoveSpeed.y = (flyPositionStart.y - transform.position.y)/bodyMoveTime.y;
						bodyMoveSpeed.z = (flyPositionStart.z - transform.position.z)/bodyMoveTime.z;
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 15)
					{
						// Guns close here and in step 16 and stay closed until flyFireTime next
						// opens one.
						FireControl(string.Empty);
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0.9f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 0.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 16)
					{
						// Step 16 loads no times, so on the next frame the total is still zero and
						// step 1 restarts the loop, recording the current position anew. bumFlame
						// "off" makes WeiYanBum ramp up the bomb flame just activated until its y
						// velocity reaches -2.
						FireControl(string.Empty);
						bumFlame = "off";
						sfxFlyList[2].gameObject.SetActive(true);
						stepAction = 1;
						
						// 再次循环
						BodyCanbeHit();
					}
					else if (stepAction == 17)
					{
						bodyMoveDelayTime = new Vector3(0.8f, 0.0f, 0.8f);
						bodyMoveSpeed = new Vector3(3.2f, 0f, 1.1f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 1.6f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 18)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(-0.9f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 0.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 19)
					{
						bodyMoveDelayTime = new Vector3(0.8f, 0.0f, 0.8f);
						bodyMoveSpeed = new Vector3(-3.2f, 0f, -1.1f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 1.6f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 20)
					{
						bodyMoveDelayTime = new Vector3(0.8f, 0.0f, 0.8f);
						bodyMoveSpeed = new Vector3(3.2f, 0f, -1.9f);
						bodyMoveTime = new Vector3(0.9f, 0.0f, 0.9f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 10f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 21)
					{
						bodyMoveDelayTime = new Vector3(0.8f, 0.0f, 0.8f);
						bodyMoveSpeed = new Vector3(-3.2f, 0f, 1.75f);
						bodyMoveTime = new Vector3(1.3f, 0.0f, 1.3f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -10f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 22)
					{
						bodyMoveDelayTime = new Vector3(0.8f, 0.0f, 0.8f);
						bodyMoveSpeed = new Vector3(1.42f, 0f, 0.627f);
						bodyMoveTime = new Vector3(0.9f, 0.0f, 0.9f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 23)
					{
						bodyMoveDelayTime = new Vector3(0.8f, 0.0f, 0.8f);
						bodyMoveSpeed = new Vector3(-3.2f, 0f, 1.9f);
						bodyMoveTime = new Vector3(0.9f, 0.0f, 0.9f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 24)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0.9f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 0.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 25)
					{
						bodyMoveDelayTime = new Vector3(0.8f, 0.0f, 0.8f);
						bodyMoveSpeed = new Vector3(3.2f, 0f, -1.9f);
						bodyMoveTime = new Vector3(0.9f, 0.0f, 0.9f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 26)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(-0.9f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 0.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 27)
					{
						bodyMoveDelayTime = new Vector3(0.8f, 0.0f, 0.8f);
						bodyMoveSpeed = new Vector3(-3.2f, 0f, 2.368f);
						bodyMoveTime = new Vector3(1.25f, 0.0f, 1.25f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 28)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0.9f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 0.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 29)
					{
						bodyMoveDelayTime = new Vector3(0.8f, 0.0f, 0.8f);
						bodyMoveSpeed = new Vector3(3.2f, 0f, 1.74f);
						bodyMoveTime = new Vector3(1.7f, 0.0f, 1.7f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, 5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 30)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(-0.9f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 0.0f, 0.0f);
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 31)
					{
						bodyMoveDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyMoveSpeed = new Vector3(0f, 0f, 0f);
						bodyMoveTime = new Vector3(1.6f, 1.6f, 1.6f);
						// Same homing rule as step 14: the remaining distance is covered in 1.6 s.
						bodyMoveSpeed.x = (flyPositionStart.x - transform.position.x)/bodyMoveTime.x;
						bodyMoveSpeed.y = (flyPositionStart.y - transform.position.y)/bodyMoveTime.y;
						bodyMoveSpeed.z = (flyPositionStart.z - transform.position.z)/bodyMoveTime.z;
						
						bodyRotateDelayTime = new Vector3(0.0f, 0.0f, 0.0f);
						bodyRotateSpeed = new Vector3(0f, 0f, -5f);
						bodyRotateTime = new Vector3(0f, 0f, 0.8f);
						stepAction += 1;
					}
					else if (stepAction == 32)
					{
						// Returns the index to the start of the script.
						stepAction = 1;
					}
				}
				else
				{
					// Plays out the step loaded earlier.
					FlyBodyMoveRotate();
				}
				break;
			#endregion
		}
	}
	#endregion

	#region WeiYan
	/// <summary>
	/// Indices 0 and 1 are steered by WeiYanArm, and index 2 is the bomb flame ramped in FlySky and
	/// WeiYanBum, so at least three entries are needed. DestroyBody activates every entry.
	/// </summary>
	public ParticleEmitter[] sfxFlyList;
	/// <summary>
	/// Set in Start as the mixing transform of the fire clip, so that the fire state animates only
	/// this transform and its children.
	/// </summary>
	public Transform hand;
	
	private void WeiYanArm()	// 炮口微焰
	{
		// Yaw is converted from degrees to radians by hand. The first two emitters get a
		// horizontal velocity of 20 pointing opposite the body's facing, and their y velocity is
		// kept: yaw 0 gives (0, y, -20), yaw 90 gives (-20, y, 0).
		float yawRadians = transform.eulerAngles.y / 180 * Mathf.PI;
		int count = 2;
		for (int i = 0; i < count; i++)
		{
			speed = sfxFlyList[i].worldVelocity;
			speed.x = -20 * Mathf.Sin(yawRadians);
			speed.z = -20 * Mathf.Cos(yawRadians);
			sfxFlyList[i].worldVelocity = speed;
		}
	}

	private void WeiYanBum()	// 炸弹微焰
	{
		// One-shot ramps for emitter 2. "on" lowers its velocity by 20/s in y and 15/s in z until
		// y <= -40; "off" raises it until y >= -2. Either end hides the emitter and clears
		// bumFlame, which stops the ramp. bumFlame starts null and matches neither branch.
		if (bumFlame == "on")
		{
			Vector3 velocity = sfxFlyList[2].worldVelocity;
			velocity.y += -20 * Time.deltaTime;
			velocity.z += -15 * Time.deltaTime;
			sfxFlyList[2].worldVelocity = velocity;
			if (sfxFlyList[2].worldVelocity.y <= -40)
			{
				sfxFlyList[2].gameObject.SetActive(false);
				bumFlame = string.Empty;
			}
		}
		else if (bumFlame == "off")
		{
			Vector3 velocity = sfxFlyList[2].worldVelocity;
			velocity.y += 20 * Time.deltaTime;
			velocity.z += 15 * Time.deltaTime;		// 跟据动画调整
			sfxFlyList[2].worldVelocity = velocity;
			if (sfxFlyList[2].worldVelocity.y >= -2)
			{
				sfxFlyList[2].gameObject.SetActive(false);
				bumFlame = string.Empty;
			}
		}
	}
#endregion
	
#region moveRotateControl
	void FlyBodyMoveRotate()
	{
		// The position is read, advanced on each axis by speed × this frame's motion time, and
		// written back.
		mPosition = transform.position;
		FrameActionTime(ref bodyMoveDelayTime, ref bodyMoveTime, ref frameMoveTime, ref bodyMoveSpeed, ref mPosition);
		transform.position = mPosition;
		
		mRotation = transform.eulerAngles;
		// The turn is applied by Rotate in world space, as the speed in degrees per second times
		// the frameRotateTime that FrameActionTime has just filled in.
		FrameActionTime(ref bodyRotateDelayTime, ref bodyRotateTime, ref frameRotateTime, ref bodyRotateSpeed, ref mRotation);
		transform.Rotate(frameRotateTime.x * bodyRotateSpeed.x,
			frameRotateTime.y * bodyRotateSpeed.y,
			frameRotateTime.z * bodyRotateSpeed.z, Space.World);
	}
	
	/// <summary>
	/// Per-axis flight parameters: speed per second (units when moving, degrees when rotating),
	/// remaining motion time, and the delay before motion starts. SuperFly's steps set them and
	/// DirectionFrameActionTime counts them down.
	/// </summary>
	private Vector3 bodyMoveSpeed = new Vector3(0f, 0f, 0f);
	private Vector3 bodyMoveTime = new Vector3(0f, 0f, 0f);
	private Vector3 bodyMoveDelayTime = new Vector3(0f, 0f, 0f);
	
	private Vector3 bodyRotateSpeed = new Vector3(0f, 0f, 0f);
	private Vector3 bodyRotateTime = new Vector3(0f, 0f, 0f);
	private Vector3 bodyRotateDelayTime = new Vector3(0f, 0f, 0f);
	
	/// <summary>
	/// Which feixing gun opens next, from 1 to 4.
	/// </summary>
	private int flyFireStep = 1;
	
	/// <summary>
	/// Filled by DirectionFrameActionTime with the seconds each axis moves in the current frame.
	/// </summary>
	private Vector3 frameMoveTime = new Vector3(0f, 0f, 0f);
	
	private Vector3 frameRotateTime = new Vector3(0f, 0f, 0f);
	
	// 3个方向计算
	private void FrameActionTime(ref Vector3 mDelayTime, ref Vector3 mMoveTime, ref Vector3 mFrameActionTime, ref Vector3 mActionSpeed, ref Vector3 mActionNum)
	{
		// Each axis is timed and advanced on its own, so x, y and z can start and stop on
		// different frames.
		DirectionFrameActionTime(ref mDelayTime.x, ref mMoveTime.x, ref mFrameActionTime.x);
		mActionNum.x += mActionSpeed.x * mFrameActionTime.x;
		
		DirectionFrameActionTime(ref mDelayTime.y, ref mMoveTime.y, ref mFrameActionTime.y);
		mActionNum.y += mActionSpeed.y * mFrameActionTime.y;
		
		DirectionFrameActionTime(ref mDelayTime.z, ref mMoveTime.z, ref mFrameActionTime.z);
		mActionNum.z += mActionSpeed.z * mFrameActionTime.z;
	}
	
	// 计算单个方向的本帧运动时间
	private void DirectionFrameActionTime(ref float delayTime, ref float actionTime, ref float frameActionTime)
	{
		// No motion happens during the delay, except on the frame the delay runs out: the leftover
		// part of that frame moves and is taken off actionTime. With deltaTime 0.02, delay 0.05
		// and time 1.0, frames one and two stay still, and frame three moves for 0.01 s, leaving
		// 0.99.
		if (delayTime > 0)
		{
			frameActionTime = TimeMeter(ref delayTime);
			actionTime -= frameActionTime;
		}
		else if (actionTime > 0)
		{
			// While motion time remains, a full frame moves; on the last frame only the remaining
			// part does, so the total motion equals the time set. With 0.015 s left and deltaTime
			// 0.02, the frame moves for 0.015 s.
			frameActionTime = TimeMeter(ref actionTime);
			if (frameActionTime == 0)
			{
				frameActionTime = Time.deltaTime;
			}
			else
			{
				frameActionTime = Time.deltaTime - frameActionTime;
			}
		}
		else
		{
			frameActionTime = 0;
		}
	}
	
	private float TimeMeter(ref float time)
	{
		// Counts the time down by one frame and returns 0. When less than a frame remains, it
		// clamps the time to zero and returns the overflow; 0.005 left with deltaTime 0.02 returns
		// 0.015.
		if (time - Time.deltaTime >= 0)
		{
			time -= Time.deltaTime;
			return 0f;
		}
		else
		{
			float moreTime = Time.deltaTime - time;
			time = 0f;
			return moreTime;
		}
	}
#endregion
	// FrameWork
	#region 变量

	//------------------------------------------------------------------------------------------------------------------
	// boss body state
	public GameObject BossExplosion;
	public GameObject BossExplosionSuper;
	public List<GameObject> BombBody = new List<GameObject>();
	/// <summary>
	/// Moved along the headFly path during the explosion chain, and scaled to 80% when the fly
	/// phase starts.
	/// </summary>
	public GameObject FlyHead;
	
	// control damage count
	BossControl Boss;
	float BossHPStart;
	/// <summary>
	/// Sub-step index shared by the robot cases and, after the break-up, by the fly script as its
	/// step number.
	/// </summary>
	int stepAction = 1;
	/// <summary>
	/// Next BombBody entry to explode. It only grows, so the chain runs once.
	/// </summary>
	int ExplosionNum = 0;
	
	// skill and distance
	string waitFire = string.Empty;
	/// <summary>
	/// Reused for every sweep; the sweep cases fill it on their first sub-step.
	/// </summary>
	AnimAndFire AnimFireAction = new AnimAndFire();
	float playerz;
	
	Camera cameraMain;
	Camera cameraScence;
	/// <summary>
	/// Current state code. The fly phase keeps using the same field and the same constants.
	/// </summary>
	int state;
	/// <summary>
	/// State that shot_wait switches to when its countdown ends.
	/// </summary>
	int stateNext;
	/// <summary>
	/// Countdown before the opening sequence of the zhankai case.
	/// </summary>
	float delayTime = 0f;
	/// <summary>
	/// Countdown of the current step, shared by both phases and by the explosion chain.
	/// </summary>
	float durationTime = 0f;
	
	// robot State Animation
	private AnimationState Ani_zhangkai;
	private AnimationState Ani_fire;
	private AnimationState Ani_xuanzhuan;
	private AnimationState Ani_midToRight;
	private AnimationState Ani_rightToMid;
	private AnimationState Ani_midToLeft;
	private AnimationState Ani_leftToMid;
	private AnimationState Ani_TaiTou;
	private AnimationState Ani_HeadFall;
	private AnimationState Ani_HeadUp;
	private AnimationState Ani_HeadFire;
	
	// Attack Power
	string BodyState;
	/// <summary>
	/// Direction of the next sweep from the middle; flips between fireToLeft and fireToRight.
	/// </summary>
	string fireState;
	string bumFlame;
	string fireName;
	
	#endregion
	#region 全局变量	超级机器人压缩版
	//simple setting variate
	Vector3 flyPositionStart;
	/// <summary>
	/// Seconds until the next fly gun opens.
	/// </summary>
	float flyFireTime;
	
	/// <summary>
	/// Scratch vector that WeiYanArm writes into each arm emitter's velocity.
	/// </summary>
	private Vector3 speed;
	private Vector3 mPosition;
	private Vector3 mRotation;
	#endregion

}
