/*
 * Drives the fourth boss through a per-frame state machine: an entry animation, then three attack
 * phases chosen by comparing the shared boss health with its starting value, below 0.85 and below
 * 0.4. Each step of a phase sets per-axis speeds and durations. SuperFly waits until every
 * duration has run out before it picks the next step, and FlyBodyMoveRotate, FrameActionTime,
 * DirectionFrameActionTime and TimeMeter move and turn the body for exactly the time left.
 * FireControl switches on at most one of six fire points. AnimationSet queues a clip that
 * AnimationPlay starts once the current clip stops, and at 40% health materials and particle
 * effects change.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 第4Boss集成控制类，3个炮台,小怪,超级炮类的集成控制
/// </summary>
public class Boss04Control : MonoBehaviour {
	/// <summary>
	/// Replacement texture that ChangeTexture puts on matching materials once health reaches 40%.
	/// </summary>
	public Texture BOSS04tietuPS;
	/// <summary>
	/// Set true after the texture swap so the swap runs only once.
	/// </summary>
	private bool changed;
	/// <summary>
	/// Particle effects hidden in Awake and shown only after the texture swap.
	/// </summary>
	public List<ParticleSystem> maoyan=new List<ParticleSystem>();
	/// <summary>
	/// boss第一个炮台控制
	/// </summary>
	public BossControl[] bossControls;
	/// <summary>
	/// totol Boss
	/// </summary>
	private BossControl Boss;

	/// <summary>
	/// Step index inside the current bossState, read by SuperFly; a step that sets no durations
	/// lasts a single frame before the next step runs.
	/// </summary>
	int stepAction = 1;

	/// <summary>
	/// Health of the shared boss at Start; every phase and texture threshold is a fraction of it.
	/// </summary>
	float BossHPStart;

	int bossState;
	/// <summary>
	/// 等待时间
	/// </summary>
	public float waitingTime;
	private string fireName;
	private string mAniName = string.Empty;
	private bool mAniLoop;
	private float mAniSpeed = 0.5f;
	/// <summary>
	/// Counts the idle checks in AnimationPlay since the last AnimationSet; a non-looping clip only
	/// starts while it is 0.
	/// </summary>
	private int mAniCount;
	private int mFliph = 1;
	/// <summary>
	/// -1 means PullBackAni may play forward next, 1 means it may play backward next.
	/// </summary>
	float sign = -1; //回位动画反播方向控制

	/// <summary>
	/// States run in this order; waiting through stateEnter happen once each, and stateActionHp2
	/// and stateActionHp3 are entered from the phase before them through BossHpCheck.
	/// </summary>
	private const int waiting = -3, stateEnterPrepare = -2, stateEnter = -1, stateAction = 0, stateActionHp2 = 1, stateActionHp3 = 2;

	/// <summary>
	/// Fire points indexed 0 to 5 by FireControl; the names fire1-1 to fire3-2 need at least six
	/// entries.
	/// </summary>
	public List<BossFireControl> FireList = new List<BossFireControl>();

	public List<BodyMoveByItween> ShieldList = new List<BodyMoveByItween>();

	/// <summary>
	/// Per-axis move speed in units per second, remaining move seconds and delay seconds before
	/// moving; rotation uses the matching three vectors in degrees per second.
	/// </summary>
	Vector3 bodyMoveSpeed = new Vector3(0, 0, 0);
	Vector3 bodyMoveTime = new Vector3(0, 0, 0);
	Vector3 bodyMoveDelayTime = new Vector3(0, 0, 0);
	Vector3 bodyRotateSpeed = new Vector3(0, 0, 0);
	Vector3 bodyRotateTime = new Vector3(0, 0, 0);
	Vector3 bodyRotateDelayTime = new Vector3(0, 0, 0);
	
	/// <summary>
	/// Position and Euler angles recorded on first entering stateAction; BossReturnBack steers back
	/// to them.
	/// </summary>
	Vector3 flyPositionStart, flyRotationStart;
	int flyFireStep = 1;
	float flyFireTime;
	/// <summary>
	/// Seconds of the current frame that each axis actually moved or turned, filled by
	/// FrameActionTime.
	/// </summary>
	Vector3 frameMoveTime = new Vector3(0, 0, 0);
	Vector3 frameRotateTime = new Vector3(0, 0, 0);
	
	/// <summary>
	/// Working copies of the transform passed by ref to FrameActionTime.
	/// </summary>
	Vector3 mPosition;
	Vector3 mRotation;

	void ChangeTexture (){
		//获取基础物体及其子物体组件
		Renderer[] renderers = transform.gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer rend in renderers)
		{
			Material myMat = rend.material;
			// Renderer.material gives a per-renderer instance whose name carries the " (Instance)"
			// suffix, so only materials made from that base material get the new texture.
			if(myMat.name.Equals("BOSS04tietu (Instance)")){
				myMat.mainTexture= BOSS04tietuPS; 
			}
		}
		changed = true;
		// The effects in maoyan are switched on together with the texture.
		Maoyan ();
	}

	public void Maoyan(){

		foreach (var item in maoyan) {
			// Each object is activated before Play because Awake left it inactive.
			item.gameObject.SetActive(true);
			item.Play();
		}
	}

	private void hideMaoyan(){
		foreach (var item in maoyan) {
			item.gameObject.SetActive(false);
		}
	}

	public void Awake (){
		// Keeps the effects hidden until ChangeTexture shows them.
		hideMaoyan ();
	}


	/// <summary>
	/// 动画设置
	/// </summary>
	/// <param name="name">动画名称.</param>
	/// <param name="loop">是否循环.</param>
	/// <param name="speed">播动速度.</param>
	/// <param name="fliph">水平翻转.</param>
	void AnimationSet(string name, bool loop, float speed, int fliph) {
		// Only stores the request; AnimationPlay starts it on a later frame once the current clip
		// has stopped, and resetting mAniCount lets a non-looping clip play once.
		mAniName = name;
		mAniSpeed = speed;
		mAniLoop = loop;
		mFliph = fliph;
		mAniCount = 0;
	}
	/// <summary>
	/// 动画播放
	/// </summary>
	void AnimationPlay() {

		// Acts only while the legacy Animation component is idle, so a new clip waits for the
		// previous one to finish.
		if (!animation.isPlaying && mAniName != string.Empty) {
			// Looping clips restart each time they stop; a non-looping clip plays only on the
			// first idle check.
			if (mAniLoop || mAniCount <= 0) {
				AnimationState action = animation[mAniName];
				// A negative fliph reverses playback: speed 0.8 with fliph -1 gives -0.8, and the
				// clip starts from its end so it runs back to the start.
				action.speed = mAniSpeed * mFliph;
				if (mFliph < 0) action.time = action.length;

				//播放动画
				if(mAniName.Equals("PullBackAni")){
					if(mFliph>0){
						if(sign==-1){
						animation.Play(mAniName);
							sign = 1;
						}else{
							Debug.LogError("不能正序播放:"+sign);
						}
					}
					if((mFliph<0)&&(sign==1)){
						animation.Play(mAniName);
						sign = -1;
					}
				}else{
					animation.Play(mAniName);
				}
			}
			mAniCount ++;
		}
	}
	
	void Start() {
		changed = false;
		// Adds the turret parts to the global enemy list and reads health from SystemControl's
		// bossControl, which Update and BossHpCheck compare against BossHPStart.
		SystemControl.instance.Enemys.AddRange(bossControls);
		SystemControl.instance.ShowBossHPPrg ();
		Boss = SystemControl.instance.bossControl;
		BossHPStart = Boss.HealthPoint;
		bossState = waiting;
	}
	
	void Update() {
		// Example: with BossHPStart 1000 the swap happens once health is 400 or less.
		if (Boss.HealthPoint <= BossHPStart * 0.4 && !changed) {
			ChangeTexture ();
		}


		// fireName starts null, which is not equal to string.Empty, so at zero health every fire
		// point is switched off once; FireControl then stores the empty name and later frames skip
		// the call. No movement or animation runs after that.
		if (Boss.HealthPoint <= 0) {
			if (fireName != string.Empty) FireControl(string.Empty);
			return;
		}

		// SuperFly runs before AnimationPlay, so a clip chosen by a new step can start in the same
		// frame if nothing is playing.
		SuperFly();
		
		AnimationPlay();
	}

	void FireControl(string name) {
		// Every fire point is turned off first, so at most one is on; an empty or unknown name
		// leaves all of them off.
		fireName = name;
		for (int i = 0; i < FireList.Count; i++) {
			FireList[i].SetFire(false);
		}
		if (name=="fire1-1") {
			FireList[0].SetFire(true);
		}
		if (name=="fire1-2") {
			FireList[1].SetFire(true);
		}
		if (name=="fire2-1") {
			FireList[2].SetFire(true);
		}
		if (name=="fire2-2") {
			FireList[3].SetFire(true);
		}
		if (name=="fire3-1") {
			FireList[4].SetFire(true);
		}
		if (name=="fire3-2") {
			FireList[5].SetFire(true);
		}
	}
	
	void SuperFly() {
		//统计各个方向是否还有需要执行的数值
		float FrameTime = bodyMoveTime.x + bodyMoveTime.y + bodyMoveTime.z + bodyRotateTime.x + bodyRotateTime.y + bodyRotateTime.z;
		
		switch (bossState) {
		case waiting:
			
			// The entry clip plays on the shared boss object, and the next state waits until that
			// clip has stopped.
			Boss.animation.Play("Boss04rc");
			bossState = stateEnterPrepare;
			break;
			
		case stateEnterPrepare:
			if (!Boss.animation.isPlaying) {
				bossState = stateEnter;
			}
			break;
		case stateEnter:
			if (FrameTime <= 0) {
				// Steps 1 and 2 each pass one frame. Step 3 sets a 2 s hold at zero speed, then
				// opens the attack phase: it makes every turret part hittable, plays PullBackAni
				// forward while sign is still -1, and re-enables player fire.
				if (stepAction == 1) {
					stepAction++;
				} else if (stepAction == 2) {
					stepAction++;
				} else if (stepAction == 3) {
					bodyMoveDelayTime = new Vector3(0, 0, 0);
					bodyMoveSpeed = new Vector3(0, 0, 0);
					bodyMoveTime = new Vector3(0, 0, 2f);
					bodyRotateDelayTime = new Vector3(0, 0, 0);
					bodyRotateSpeed = new Vector3(0, 0, 0);
					bodyRotateTime = new Vector3(0, 0, 0);
					
					stepAction = 1;
					BodyCanbeHit();
					bossState = stateAction;
					AnimationSet("PullBackAni", false, 0.8f, 1);
					MusicManager.Instance.Play("game_bossdeploy");
					SystemControl.instance.Player.GetComponent<PlayerFireControl>().SetFire(true);
					SystemControl.instance.mGameUIControl.RecoverLeftButton();
				}
			} else FlyBodyMoveRotate();
			
			break;
			
		case stateAction:
			
			if (FrameTime <= 0) {
				// The phase check runs before the step chain in the same frame. On a switch
				// stepAction is reset to 1, the chain below then records flyPositionStart and
				// leaves stepAction at 2, so stateActionHp2 starts at its step 2.
				if (BossHpCheck(0.85f)) {
					bossState = stateActionHp2;
					stepAction = 1;
				}
				// Step 1 runs only on first entry because step 5 loops back to 2; steps 2 to 4 are
				// zero-speed holds of 5, 5.5 and 10 s firing fire1-1, fire1-2 and fire1-1.
				if (stepAction == 1) {
					flyPositionStart = transform.position;
					flyRotationStart = transform.eulerAngles;
					stepAction++;
				} else if (stepAction == 2) {
					FireControl("fire1-1");
					bodyMoveDelayTime = new Vector3(0, 0, 0);
					bodyMoveSpeed = new Vector3(0, 0, 0);
					bodyMoveTime = new Vector3(5, 0, 0);
					bodyRotateDelayTime = new Vector3(0, 0, 0);
					bodyRotateSpeed = new Vector3(0, 0, 0);
					bodyRotateTime = new Vector3(0, 0, 0);
					stepAction++;
				} else if (stepAction == 3) {
					FireControl("fire1-2");
					bodyMoveDelayTime = new Vector3(0, 0, 0);
					bodyMoveSpeed = new Vector3(0, 0, 0);
					bodyMoveTime = new Vector3(5.5f, 0, 0);
					bodyRotateDelayTime = new Vector3(0, 0, 0);
					bodyRotateSpeed = new Vector3(0, 0, 0);
					bodyRotateTime = new Vector3(0, 0, 0);
					stepAction++;
				} else if (stepAction == 4) {
					FireControl("fire1-1");
					bodyMoveDelayTime = new Vector3(0, 0, 0);
					bodyMoveSpeed = new Vector3(0, 0, 0);
					bodyMoveTime = new Vector3(10, 0, 0);
					bodyRotateDelayTime = new Vector3(0, 0, 0);
					bodyRotateSpeed = new Vector3(0, 0, 0);
					bodyRotateTime = new Vector3(0, 0, 0);
					stepAction++;
				} else if (stepAction == 5) {
					stepAction = 2;//重复从2操作循环飞行非喷火方式
				}
			} else {
				FlyBodyMoveRotate();
			}
			break;
		case stateActionHp2:
			if (FrameTime <= 0) {
				// Below 40% the switch below still runs case 1 in the same frame, so
				// BossReturnBack brings the body home over 1.6 s and stateActionHp3 begins at its
				// step 2.
				if (BossHpCheck(0.4f))
				{            //当进入Hp3攻击阶段时，物理归位
					bossState = stateActionHp3;
					stepAction = 1;
				}
				
				switch (stepAction)
				{
					case 1:
						BossReturnBack();//归位动作
						stepAction++;
						break;
					case 2:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0);
						bodyMoveTime = new Vector3(3, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
					    bodyRotateSpeed = new Vector3(0, 0, 0);
						bodyRotateTime = new Vector3(0, 0, 0);
						// Plays PullBackAni backward, which needs sign 1, left there by the
						// forward play before it.
						AnimationSet("PullBackAni", false, 0.8f, -1);
						MusicManager.Instance.Play("game_bossshrink");
						stepAction++;
						break;
					case 3:
						FireControl("fire2-2");
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0);
						bodyMoveTime = new Vector3(20f, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, 0);
						bodyRotateTime = new Vector3(0, 0, 0);
						AnimationSet("MuzzleRotateAni", true, 0.8f, 1);
						stepAction++;
						break;
					case 4:
						FireControl("");
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0);
						bodyMoveTime = new Vector3(2f, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, 0);
						bodyRotateTime = new Vector3(0, 0, 0);
						AnimationSet("PullBackAni", false, 0.8f, 1);
						MusicManager.Instance.Play("game_bossdeploy");
						stepAction++;
						break;
					case 5:
						FireControl("fire2-1");
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						// Steps 5 to 10 sweep sideways and rock on z. x moves -4×2.5 + 4×5 - 4×2.5
						// = 0 and z turns 15 - 15 - 15 + 15 + 15 - 15 = 0 degrees, so each loop
						// nets to no change.
						bodyMoveSpeed = new Vector3(-4, 0, 0);
						bodyMoveTime = new Vector3(2.5f, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, 7.5f);
						bodyRotateTime = new Vector3(0, 0, 2f);
						stepAction++;
						break;
					case 6:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0);
						bodyMoveTime = new Vector3(0, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, -7.5f);
						bodyRotateTime = new Vector3(0, 0, 2f);
						stepAction++;
						break;
					case 7:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(4, 0, 0);
						bodyMoveTime = new Vector3(5, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, -7.5f);
						bodyRotateTime = new Vector3(0, 0, 2f);
						stepAction++;
						break;
					case 8:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0);
						bodyMoveTime = new Vector3(0, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, 7.5f);
						bodyRotateTime = new Vector3(0, 0, 2f);
						stepAction++;
						break;
					case 9:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(-4, 0, 0);
						bodyMoveTime = new Vector3(2.5f, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, 7.5f);
						bodyRotateTime = new Vector3(0, 0, 2f);
						stepAction++;
						break;
					case 10:
						FireControl("");
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0);
						bodyMoveTime = new Vector3(0, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, -7.5f);
						bodyRotateTime = new Vector3(0, 0, 2f);
						stepAction++;
						break;
					case 11:
						stepAction = 2;//重复从2操作循环飞行非喷火方式
						break;
				}
			} else
			{
				FlyBodyMoveRotate();
			}
			
			break;
		case stateActionHp3:            //BOOS最终阶段，BOSS机械帮出现
			if (FrameTime <= 0)
			{
				
				switch (stepAction)
				{
					case 1:
						BossReturnBack();//归位动作
						stepAction++;
						break;
					case 2:
						// Sends every shield along its path at the start of each half of this
						// phase.
						ShieldMoveRotate();
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0);
						bodyMoveTime = new Vector3(2.5f, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, 0);
						bodyRotateTime = new Vector3(0, 0, 0);
						AnimationSet("PullBackAni", false, 0.8f, -1);
						MusicManager.Instance.Play("game_bossshrink");
						stepAction++;
						break;
					case 3:
						FireControl("fire3-1");
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						// Steps 3 to 7 and 9 to 13 mirror each other in x. In the first half x
						// moves 2×3.5 - 2×7 + 3.5×2 = 0 and x rotation is 7.5 - 7.5 - 15 + 15 = 0,
						// but z moves -1.4 + 2.4 - 1 - 3 + 1 = -2 in each half, and BossReturnBack
						// in case 1 removes that drift after step 14.
						bodyMoveSpeed = new Vector3(2f, 0, -0.4f);
						bodyMoveTime = new Vector3(3.5f, 0, 3.5f);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, 4);
						bodyRotateTime = new Vector3(0, 0, 1.5f);
						
						AnimationSet("MuzzleRotateAni", true, 2f, 1);
						stepAction++;
						break;
					case 4:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0.8f);
						bodyMoveTime = new Vector3(0, 0, 3f);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(5, 0, -4);
						bodyRotateTime = new Vector3(1.5f, 0, 1.5f);
						
						AnimationSet("MuzzleRotateAni", true, 2f, -1);
						stepAction++;
						break;
					case 5:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(-2f, 0, -0.2f);
						bodyMoveTime = new Vector3(7f, 0, 5f);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(-5, 0, 4);
						bodyRotateTime = new Vector3(1.5f, 0, 1.5f);
						
						AnimationSet("MuzzleRotateAni", true, 2f, 1);
						stepAction++;
						break;
					case 6:
						FireControl("fire3-2");
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, -0.3f);
						bodyMoveTime = new Vector3(0, 0, 10);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(-1.5f, 0, -4);
						bodyRotateTime = new Vector3(10, 0, 1.5f);
						AnimationSet("TransformAni", true, 2f, 1);
						
						stepAction++;
						break;
					case 7:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(3.5f, 0, 0.5f);
						bodyMoveTime = new Vector3(2, 0, 2);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(7.5f, 0, 0);
						bodyRotateTime = new Vector3(2f, 0, 0);
						AnimationSet("PullBackAni", false, 1, 1);
						MusicManager.Instance.Play("game_bossdeploy");
						stepAction++;
						break;
					case 8:
						ShieldMoveRotate();
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0);
						bodyMoveTime = new Vector3(2.5f, 0, 0);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, 0);
						bodyRotateTime = new Vector3(0, 0, 0);
						AnimationSet("PullBackAni", false, 0.8f, -1);
						MusicManager.Instance.Play("game_bossshrink");
						
						stepAction++;
						break;
					case 9:
						FireControl("fire3-1");
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(-2f, 0, -0.4f);
						bodyMoveTime = new Vector3(3.5f, 0, 3.5f);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(0, 0, -4);
						bodyRotateTime = new Vector3(0, 0, 1.5f);
						AnimationSet("MuzzleRotateAni", true, 2f, 1);
						stepAction++;
						break;
					case 10:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, 0.8f);
						bodyMoveTime = new Vector3(0, 0, 3f);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(-5, 0, 4);
						bodyRotateTime = new Vector3(1.5f, 0, 1.5f);
						AnimationSet("MuzzleRotateAni", true, 2f, -1);
						stepAction++;
						break;
					case 11:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(2f, 0, -0.2f);
						bodyMoveTime = new Vector3(7f, 0, 5f);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(5, 0, 4);
						bodyRotateTime = new Vector3(1.5f, 0, 1.5f);
						AnimationSet("MuzzleRotateAni", true, 2f, 1);
						stepAction++;
						break;
					case 12:
						FireControl("fire3-2");
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(0, 0, -0.3f);
						bodyMoveTime = new Vector3(0, 0, 10);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(-1.5f, 0, -4);
						bodyRotateTime = new Vector3(10, 0, 1.5f);
						AnimationSet("TransformAni", true, 2f, 1);
						
						stepAction++;
						break;
					case 13:
						bodyMoveDelayTime = new Vector3(0, 0, 0);
						bodyMoveSpeed = new Vector3(-3.5f, 0, 0.5f);
						bodyMoveTime = new Vector3(2, 0, 2);
						bodyRotateDelayTime = new Vector3(0, 0, 0);
						bodyRotateSpeed = new Vector3(7.5f, 0, 0);
						bodyRotateTime = new Vector3(2f, 0, 0);
						AnimationSet("PullBackAni", false, 1, 1);
						MusicManager.Instance.Play("game_bossdeploy");
						stepAction++;
						break;
					case 14:
						stepAction = 1;//重复从1操作循环飞行非喷火方式
						break;
				}
			} else
			{
				FlyBodyMoveRotate();
			}
			
			break;
		}
	}
	
	bool BossHpCheck(float point) {
		// True once the ratio is strictly below point; for example, start 1000 and health 849 give
		// 0.849 < 0.85.
		if (Boss.HealthPoint / BossHPStart < point) return true;
		else return false;
	}
	/// <summary>
	/// boss攻击时执行小怪盾牌动作，小怪加载顺序保证1到8一次加载的，不然会逆向执行
	/// </summary>
	void ShieldMoveRotate() {
		for (int i = 0; i < ShieldList.Count; i++) {
					ShieldList[i].GetPath();
			ShieldList[i].Move();
			ShieldList [i].gameObject.GetComponent<RotationSelf>().startRotate = true;
			}
	}
	
	/// <summary>
	/// Sets all six durations to 1.6 s and each speed to the gap divided by 1.6, so the body
	/// reaches flyPositionStart exactly when the durations run out.
	/// </summary>
	void BossReturnBack() {
		bodyMoveDelayTime = new Vector3(0, 0, 0);
		bodyMoveSpeed = new Vector3(0, 0, 0);
		bodyMoveTime = new Vector3(1.6f, 1.6f, 1.6f);
		bodyMoveSpeed.x = (flyPositionStart.x - transform.position.x) / bodyMoveTime.x;
		bodyMoveSpeed.y = (flyPositionStart.y - transform.position.y) / bodyMoveTime.y;
		bodyMoveSpeed.z = (flyPositionStart.z - transform.position.z) / bodyMoveTime.z;
		
		bodyRotateDelayTime = new Vector3(0, 0, 0);
		bodyRotateSpeed = new Vector3(0, 0, 0);
		bodyRotateTime = new Vector3(1.6f, 1.6f, 1.6f);
		// Euler x and z above 180 are mapped to negatives so the turn takes the short way to zero:
		// x 350 becomes -10, giving 10 / 1.6 = 6.25 degrees per second. y aims at
		// flyRotationStart.y without that mapping.
		bodyRotateSpeed.x = (0 - (transform.eulerAngles.x <= 180 ? transform.eulerAngles.x : (transform.eulerAngles.x - 360)))
			/ bodyRotateTime.x;
		bodyRotateSpeed.y = (flyRotationStart.y - transform.eulerAngles.y)
			/ bodyRotateTime.y;
		bodyRotateSpeed.z = (0 - (transform.eulerAngles.z <= 180 ? transform.eulerAngles.z : (transform.eulerAngles.z - 360)))
			/ bodyRotateTime.z;
	}
	
	void FlyBodyMoveRotate() {
		mPosition = transform.position;
		// Position advances by speed times the seconds each axis counted this frame.
		FrameActionTime(ref bodyMoveDelayTime, ref bodyMoveTime, ref frameMoveTime, ref bodyMoveSpeed, ref mPosition);
		transform.position = mPosition;
		
		mRotation = transform.eulerAngles;
		FrameActionTime(ref bodyRotateDelayTime, ref bodyRotateTime, ref frameRotateTime, ref bodyRotateSpeed, ref mRotation);
		// Rotation is applied as an increment through Transform.Rotate, which by default turns
		// about the object's local axes.
		transform.Rotate(frameRotateTime.x * bodyRotateSpeed.x, frameRotateTime.y * bodyRotateSpeed.y, frameRotateTime.z * bodyRotateSpeed.z);
		
	}
	
	void FrameActionTime(ref Vector3 mDelayTime, ref Vector3 mMoveTime, ref Vector3 mFrameActionTime, ref Vector3 mActionSpeed, ref Vector3 mActionNum) {
		// Each axis keeps its own delay and duration, so the axes can finish at different times.
		DirectionFrameActionTime(ref mDelayTime.x, ref mMoveTime.x, ref mFrameActionTime.x);
		mActionNum.x += mActionSpeed.x * mFrameActionTime.x;
		DirectionFrameActionTime(ref mDelayTime.y, ref mMoveTime.y, ref mFrameActionTime.y);
		mActionNum.y += mActionSpeed.y * mFrameActionTime.y;
		DirectionFrameActionTime(ref mDelayTime.z, ref mMoveTime.z, ref mFrameActionTime.z);
		mActionNum.z += mActionSpeed.z * mFrameActionTime.z;
	}
	
	/// <summary>
	/// 时间同步
	/// </summary>
	/// <param name="delayTime">Delay time.</param>
	/// <param name="actionTime">Action time.</param>
	/// <param name="frameActionTime">Frame action time.</param>
	void DirectionFrameActionTime(ref float delayTime, ref float actionTime, ref float frameActionTime) {
		// While a delay remains nothing moves. In the frame the delay ends, the overflow past it
		// is returned and also taken from actionTime, so that part of the frame moves.
		if (delayTime > 0) {
			frameActionTime = TimeMeter(ref delayTime);
			actionTime = actionTime - frameActionTime;
		} else if (actionTime > 0) {
			frameActionTime = TimeMeter(ref actionTime);
			// TimeMeter returns 0 when the whole frame fits, so the full deltaTime counts.
			// Otherwise it returns the overflow, and deltaTime minus that overflow is the time
			// that was left. With 0.01 s left and deltaTime 0.016 the overflow is 0.006 and the
			// axis moves for 0.01 s, so the total equals actionTime exactly.
			if (frameActionTime == 0) frameActionTime = Time.deltaTime;
			else frameActionTime = Time.deltaTime - frameActionTime;
		} else {
			frameActionTime = 0;
		}
	}
	/// <summary>
	/// 时差计算
	/// </summary>
	/// <returns>The meter.</returns>
	/// <param name="time">Time.</param>
	float TimeMeter(ref float time) {
		// Returns 0 and shortens time when a whole frame fits; otherwise zeroes time and returns
		// how much of the frame lies past it.
		if (time - Time.deltaTime >= 0) {
			time = time - Time.deltaTime;
			return 0;
		}
		float moreTime = Time.deltaTime - time;
		time = 0;
		return moreTime;
	}
	
	/// <summary>
	/// Called at the end of stateEnter, so the turret parts take hits only after the entry.
	/// </summary>
	void BodyCanbeHit() {
		int length = bossControls.Length;
		for (int i = 0; i < length; i++) {
			bossControls[i].status = BodyStatus.canBeHit;
		}
	}
	void BodyNotbeHit() {
		int length = bossControls.Length;
		for (int i = 0; i < length; i++) {
			bossControls[i].status = BodyStatus.notBeHit;
		}
	}
}
