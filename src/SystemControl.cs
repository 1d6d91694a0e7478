/*
 * Runs one level of a vertical shooter: it spawns the chosen player plane, plays the entry
 * animation, then moves through the states in CurrentState, from entering the scene to running,
 * failing or leaving. Once started, two timers run every 0.033 seconds. CollisionCheck applies all
 * damage between the player, enemies, lasers, rockets, bullets, protectors and bomb circles.
 * AutoDestroyBullet removes bullets, rockets and props once they leave the visible area. The
 * gameplay scripts share state through the static instance and the public lists (Enemys,
 * EnemyBullets, EnemyRockets, LaserAll, Protectors, Props, propsCircle), which other components
 * fill. Boss arrival is driven by polling Distance against the boss thresholds, and score and gold
 * are kept offset by a random value that GetScore and Deciphering remove.
 */
using UnityEngine;
using System.Collections.Generic;//使用List
using System;

public class SystemControl : MonoBehaviour {

    /// <summary>
    /// Drives Update's state machine; set to EnterScence in Awake and again in InitLevelScence, and
    /// switched to GameRunning once the entry animation has finished.
    /// </summary>
    public GameState CurrentState;
    /// <summary>
    /// Assigned in Awake, so other scripts can reach this controller only after this object has
    /// awoken.
    /// </summary>
    public static SystemControl instance;
    //主相机
    public Camera CameraMain;
    //场景相机
    public Camera CameraScence;
    //敌人聚光灯
    public Light lightEnemy;
    //音乐控制
    public MusicManager musicManager; 

    //玩家
    public GameObject Player;

    /// <summary>
    /// Indexed by SelectAModel, so it must hold at least four prefabs in the order that method
    /// expects.
    /// </summary>
    public GameObject[] PlayerModel; 
    public PlayerLiaoJiControl liaoJi;
    //Boss
    public GameObject BossPrefab;
   [HideInInspector]
    public BossAI bossAI;
   [HideInInspector]
    public BossControl bossControl;

    //当前用飞机类型
    [HideInInspector]
    public BulletFighterControl PlayerFigher;
    //质子激光控制脚本
    [HideInInspector]
    public IonizationControl ionizationLaser;

    public int BombSfxCount;
    //宽度
    private float x_width = 0;
    //高度
    private float z_height = 0;
    //当前飞机的起始坐标
    private Vector3 ScreenPosition;

    //地图滚动
    [HideInInspector]
    public MapUpdate mapUpdate;
    //走过的距离
    [HideInInspector]
    public float Distance = 0.0f;    

    [HideInInspector]
    public PlayerControl playerControl;

    //对象池 
    [HideInInspector]
    public static SpawnPool GamePool;

    //激光武器列表
    public List<BulletLaserControl> LaserAll = new List<BulletLaserControl>();
    //敌机护盾列表
    [HideInInspector]
    public List<ProtectorControl> Protectors = new List<ProtectorControl>();
    //敌机子弹列表
    [HideInInspector]
    public List<BulletControl> EnemyBullets = new List<BulletControl>();
    //敌机导弹列表
    [HideInInspector]
    public List<BulletControl> EnemyRockets = new List<BulletControl>();
    //敌机列表
    public List<EnemyControl> Enemys = new List<EnemyControl>();
    //道具列表
    [HideInInspector]
    public List<PropsControl> Props = new List<PropsControl>();
    //存储子弹列表
    private List<bulletArea> BulletList = new List<bulletArea>();
    //存储敌机列表
    private List<EnemyArea> EnemyList = new List<EnemyArea>();
    //r导弹缓存列表
    private List<RocketArea> RocketList = new List<RocketArea>();
    //粒子缓存列表
    [HideInInspector]
    public List<PropsCircleControl> propsCircle = new List<PropsCircleControl>();
    //UI界面
    private UISlider HpPrgPlayer;

    private UISlider HpPrgBoss;

    private GameObject WarningUI;

    private UISprite BloodAlpha;

    private TweenAlpha BloodTweenAlpha;

    private TweenScale BloodTweenScale;

    public GameUIControl mGameUIControl;

    /// <summary>
    /// Static, so the last shown health fraction outlives this component; UpdatePlayerHpPrg starts
    /// each blood-bar tween from it.
    /// </summary>
    public static float LastBloodValue = 1.0f;

    [HideInInspector]
    public int currentScore;
    [HideInInspector]
    public int currentGold;
    /// <summary>
    /// Coin values used elsewhere; InitData resets both on Start, to 1 and 7 when the gold upgrade
    /// is active and to 1 and 5 otherwise.
    /// </summary>
    public static int Gold_1_Num = 1;
    public static int Gold_5_Num = 1;
    private PropsCircleControl propsCircleSon;
    /// <summary>
    /// Multiplier on bomb-circle damage in CollisionCheck; stays 1 unless the WANJIGUANG plane is
    /// selected, in which case Awake takes it from the plane level data.
    /// </summary>
    private float BombPowerPercent = 1;


    public GameObject BombSuper;

    public static float GoldMinDistance;

    public DebugParms debugParms;

    /// <summary>
    /// Builds the player only when no Player object was assigned, parenting it to this object at
    /// local origin so the entry animation on this object carries it.
    /// </summary>
    private void CreatModel()
    {
        if(Player==null)
        {
            // The saved plane choice is mapped to a prefab index.
            // PlayerModel must hold 4 entries in the Yellow, Green, Purple, Blue order that
            // SelectAModel uses.
            PlayerData.PlaneType planeType = PlayerData.GetCurrentPlayerPlane();
            GameObject planeModel = SelectAModel((int)planeType);
            Player = (GameObject)Instantiate(planeModel);
            Player.name = "Player";
            Player.transform.parent = transform;
            Player.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Maps a plane type to a PlayerModel slot: SANDAN to 0, ZHIDAN to 1, ZHIJIGUANG to 2 and
    /// WANJIGUANG to 3; an unknown value logs an error and returns null, which makes Instantiate in
    /// CreatModel fail.
    /// </summary>
    public GameObject  SelectAModel(int bulletType)
    {

        switch (bulletType)
        {
            case (int)PlayerData.PlaneType.ZHIDAN:
                return this.PlayerModel[1];
            case (int)PlayerData.PlaneType.SANDAN:
                return this.PlayerModel[0];
            case (int)PlayerData.PlaneType.ZHIJIGUANG:
                return this.PlayerModel[2];
            case (int)PlayerData.PlaneType.WANJIGUANG:
                return this.PlayerModel[3];
            default:
                Debug.LogError("no find model-->bulletType:" + bulletType);
                return null;

        }

    }

	/// <summary>
	/// Runs before Start and before any other script's Start, so instance is set early and the
	/// player exists but stays hidden until ActiveScence turns it on 0.1 seconds after
	/// InitLevelScence.
	/// </summary>
	void Awake(){
		instance = this;
        CurrentState = GameState.EnterScence;

        // Only the WANJIGUANG plane gets a boosted bomb; the percentage comes from the fourth
        // plane's current level.
        BombPowerPercent = DataManager.GetInt("Key_CurrentPlaneType") == (int)PlayerData.PlaneType.WANJIGUANG ? PlaneLevelControl.Instance().SetPlaneLevel(PlaneLevelControl.Instance().FourthPlaneLevel).BombPowerPlus : 1;
        CreatModel();
        if (Player)
        {
            Player.SetActive(false);
        }
        //隐藏主相机
        CameraMain.gameObject.SetActive(false);

        // Both singletons are initialised here so that pause handling and plane levels are ready
        // before any Start method uses them.
        PauseDelegate.GetInstance().InitDelegate();
        PlaneLevelControl.Instance().InitLevel();
	}

    /// <summary>
    /// InitLevelScence must come before the timers start: CollisionCheck reads playerControl, which
    /// InitLevelScence caches. Collision checking and off-screen cleanup then both repeat every
    /// 0.033 seconds, which is about 30 times a second and separate from Update's frame rate.
    /// </summary>
    void Start()
    {
        InitLevelScence();
        InitData();
        //碰撞检测协程
        InvokeRepeating("CollisionCheck", 0.0f, 0.033f);
        //自动销毁协程
        InvokeRepeating("AutoDestroyBullet", 0.0f, 0.033f);
        //运行时间
        GameTimer tempTimer = GetComponent<GameTimer>();
        // Reuses an existing GameTimer or adds one, then restarts it; WaitingBoss later reads its
        // duration to stamp when the boss fight began.
        if (tempTimer == null)
        {
            tempTimer = gameObject.AddComponent<GameTimer>();
        }
        tempTimer.Restart();

        // Per-level counters are reset here, so bombs bought or used and the player account
        // figures count from zero for each mission.
        MusicManager.MusicOn = DataManager.SoundState;
        DataConfigs.BuytBoomCount = 0;
        DataConfigs.UsetBoomCount = 0;
        PlayerAccounts.GetIntance().ReSet();
        if (playerControl)
        {
            playerControl.AllReviveNum = 0;
        }
        // Reports the mission start twice: once to the analytics service, keyed by scene name, and
        // once through Operator, with the level number and plane key.
        TalkingDataManager.MissionOnBegin(Application.loadedLevelName);
        string target = "mission"+Global.GetNormalLevel() ;
        string name = "begin";
        string planeKey = PlayerData.GetCurrentPlayerPlaneKey();
        Operator.Instance().logEvent(target, name, planeKey);
    }

    /// <summary>
    /// TimeSlow sets the time scale to timescale, and slowtime is the slow-down length in real
    /// seconds; see TimeSlow for how the delay is derived.
    /// </summary>
    public float timescale = 0.5f;
    public float slowtime = 5f;

    //显示帮助窗口
    public void ShowHelpWindow()
    {
        // The help window appears only on the first game and also freezes play through GamePause.
        if (mGameUIControl && DataManager.IsFirstGame)
        {
            mGameUIControl.HelpUI.SetActive(true);
            GamePause();
        }
    }

    /// <summary>
    /// Coin values depend on the gold upgrade flag; for example, with the flag set, a five-type
    /// coin is worth 7.
    /// </summary>
    public void InitData()
    {
        if (DataConfigs.GoldUpAttribute)
        {
            Gold_1_Num = 1;
            Gold_5_Num = 7;
        }
        else
        {
            Gold_1_Num = 1;
            Gold_5_Num = 5;
        }
    }

    /// <summary>
    /// Holds only the entry and exit transitions; running play is handled by the timed
    /// CollisionCheck and AutoDestroyBullet rather than by Update.
    /// </summary>
    void Update()
    {
        // Forces a full garbage collection once every 600 frames, which is about every 10 seconds
        // at 60 frames per second.
        if (Time.frameCount % 600 == 0)
            System.GC.Collect();
        switch (CurrentState)
        {
            case GameState.GameRunning:
                if (Player == null)
                    return;
                    break;
            case GameState.GameFail:
                break;
            case GameState.EnterScence:
                // The entry phase ends only when this object's legacy animation stops playing,
                // which is the fly-in started by InitLevelScence.
                if (Player && !animation.isPlaying)
                {
                    // After the fly-in, the player is re-parented to the main camera so it moves
                    // with the scrolling view instead of with this animated object.
                    Player.transform.parent = Camera.main.transform;
                    animation.enabled = false;
                    CurrentState = GameState.GameRunning;
                    Camera.main.cullingMask = 28161;
                    instance.CameraScence.gameObject.SetActive(true);
                    instance.CameraScence.cullingMask = 106752;

                    // Order matters here: ActivePlayer caches the trail renderers that updatesmoke
                    // needs, and InitScreenPos sets the bounds that AutoDestroyBullet uses to cull
                    // objects.
                    ActivePlayer();
                    WaitingWarningSprite();
                    InitScreenPos();
                }
                break;
            case GameState.ExitScence:
                // Every frame in this state, each enabled CameraControl on the scene camera is
                // pushed into its Exit state; disabled ones, such as those turned off by GameFail,
                // are left alone.
                CameraControl[] tempCam = CameraScence.GetComponents<CameraControl>();
                for (int i = 0, length = tempCam.Length; i < length; i++)
                {
                    if (tempCam[i].enabled)
                    {
                        tempCam[i].CurrentState = CameraState.Exit;

                    }
                }
                break;
        }
    }

    /// <summary>
    /// Called once from Start; it caches the UI, resets Distance, clones the scene camera and
    /// starts the entry animation. ActiveScence then follows 0.1 seconds later.
    /// </summary>
    public void InitLevelScence()
    {
        this.transform.position = new Vector3(0, 0, 0);
        if (mGameUIControl)
        {
            HpPrgBoss = mGameUIControl.BossHpSlider;
            HpPrgPlayer = mGameUIControl.PlayerHpSlider;
            WarningUI = mGameUIControl.WarningUI;
            BloodAlpha = mGameUIControl.BloodAlpha;
            BloodTweenAlpha = mGameUIControl.BloodTweenAlpha;
            BloodTweenScale = mGameUIControl.BloodTweenScale;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //初始化走过的距离
        Distance = 0.0f;
        // The boss script is read from the prefab itself, before any boss exists, only to get its
        // distance thresholds; the 0.25-second poll then waits for the warning distance.
        if (bossAI == null)
        {
            bossAI = BossPrefab.GetComponent<BossAI>();
            InvokeRepeating("WaitingWarningSprite", 0.0f, 0.25f);
        }
        if (Player)
        {
            playerControl = Player.GetComponent<PlayerControl>();
        }
        GetHpPoint();

        // Score and gold both start at the same random offset between 1000 and 9998; GetScore and
        // Deciphering subtract it again, so reported values start at zero.
        randomvalue = UnityEngine.Random.Range(1000, 9999);
        currentGold = randomvalue;
        currentScore = randomvalue;
        //新场景相机生成，用于飞机进入时
        CameraControl tempCam = CameraScence.GetComponent<CameraControl>();
        // From here on CameraScence refers to the clone placed at the CameraControl's Position,
        // not to the scene object originally assigned.
        CameraScence = (Camera)Instantiate(CameraScence, tempCam.Position,
                                          CameraScence.transform.rotation);
        CameraScence.name = "CameraScence";
        //播放场景动画
        //获得地图控制脚本
        mapUpdate = MapUpdate.Instance;
        animation.Play();
        //开启玩家飞机入场动画
        CurrentState = GameState.EnterScence;
        // Showing the player and the main camera is delayed by 0.1 seconds, after the entry
        // animation has begun.
        Invoke("ActiveScence", 0.1f);

    }

    /// <summary>
    /// Turns on the player and the main camera; for the WANJIGUANG plane it also sets each laser
    /// fighter's damage per second.
    /// </summary>
    private void ActiveScence()
    {
        if (Player)
        {                
            Player.SetActive(true);
        }
        int CurrentPlaneType = DataManager.GetSavedInt("Key_CurrentPlaneType");
        if (CurrentPlaneType == (int)PlayerData.PlaneType.WANJIGUANG)
        {
            Transform temptrans = Player.transform.FindChild("Fire_04_WANJIGUANG");
            int childcount = temptrans.GetChildCount();
            // Per-child base damage for the fighters under Fire_04_WANJIGUANG; the table has five
            // entries, so that node may hold at most five children. For example, child 1 with a
            // level factor of 1.2 gets 520 × 1.2 = 624.
            float[] Power = { 480f, 520.0f, 570f, 620f, 680f };
            float PowerFactor = PlaneLevelControl.Instance().SetPlaneLevel(PlaneLevelControl.Instance().FourthPlaneLevel).UniBulletPowerPercent;
            List<BulletFighterControl> _listBulletFighterControl = new List<BulletFighterControl>();
            for (int i = 0; i < childcount; i++)
            {
                _listBulletFighterControl.Add(temptrans.GetChild(i).FindChild("PlayerLaserFighter").gameObject.GetComponent<BulletFighterControl>());
                _listBulletFighterControl[i].AttackPowerSecond = Power[i];
                _listBulletFighterControl[i].AttackPowerSecond *= PowerFactor;
            }

        }

        CameraMain.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called when the entry animation finishes: it enables the left button, tunes the engine flame
    /// particles and starts the scene cameras' entrance state.
    /// </summary>
    public void ActivePlayer()
    {
        GameUIControl.instance.Leftbutton.ButtonCanClick();
        // Caches the smoke trails for updatesmoke, which therefore must not run before this
        // method.
        trs = playerControl.smokes;
        foreach (ParticleEmitter p in playerControl.flaringback_big)
        {
            p.minSize = 1.5f;
            p.maxSize = 1.5f;
            Vector3 localVelocity = p.localVelocity;
            localVelocity.z = -5f;
            p.localVelocity = localVelocity;
        }

        foreach (ParticleEmitter p in playerControl.flaringback_small)
        {
            p.minSize = 0.5f;
            p.maxSize = 1f;
            p.minEmission = 5f;
            p.maxEmission = 5f;
            Vector3 localVelocity = p.localVelocity;
            localVelocity.z = -0.5f;
            p.localVelocity = localVelocity;
        }

        // Every CameraControl on the scene camera, enabled or not, is put into the entrance state.
        CameraControl[] tempCam = CameraScence.GetComponents<CameraControl>();
        foreach (CameraControl c in tempCam)
            c.CurrentState = CameraState.Entace;
    }

    /// <summary>
    /// Starts the post-boss sequence on two timers: the pass-boss UI appears after 3.5 seconds and
    /// the plane flies out after 5.5 seconds.
    /// </summary>
    public void ExitScence()
    {
        instance.HideBossHpBar();
        Player.GetComponent<PlayerControl>().noshine();
        if (mGameUIControl)
        {
            mGameUIControl.PauseButton.enabled = false;
        }
        Invoke("showPassBossUI", 3.5f);
        Invoke("PlayerExitScence", 5.5f);
    }


    public void showPassBossUI()
    {
        if (mGameUIControl && DataConfigs.PassStandarOfFightingBoss())
        {
            instance.mGameUIControl.ShowStandarPassBossUI();
        }
    }

    //飞机退出场景
    public void PlayerExitScence()
    {
        // Builds a two-point path from the player's position to a point straight above it on
        // screen, at the same camera depth.
        Vector3[] exitPath = new Vector3[2];
        //判断是否超过屏幕
        float playZ = Camera.main.WorldToScreenPoint(Player.transform.position).z;
        float playX = Camera.main.WorldToScreenPoint(Player.transform.position).x;

        exitPath[0] = Player.transform.position;
        // The target screen y is Screen.height / 2 * 3 in integer maths, about 1.5 screen heights;
        // for a 1080-pixel screen it is 540 × 3 = 1620, well off the top edge.
        exitPath[1] = Camera.main.ScreenToWorldPoint(new Vector3(playX, Screen.height/2*3, playZ));
        // The fly-out lasts 3 seconds with a cubic ease-in, so the plane accelerates off screen;
        // ExitStart and ExitComplete are callback names handed to iTween for the moved player
        // object.
        iTween.MoveTo(instance.Player, iTween.Hash("movetopath", false, "path", exitPath, "time", 3, "onstart", "ExitStart", "oncomplete", "ExitComplete", "easetype", iTween.EaseType.easeInCubic));
    }

    /// <summary>
    /// On pause, the seconds played since begintime are added to the total and logged with an
    /// incremented login count; on resume, only begintime is reset, so background time is never
    /// counted.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Time.realtimeSinceStartup ignores timeScale, so a paused game still counts toward
            // this duration; for example, from 100.0 to 163.7 gives 63 whole seconds.
            float tempTimer = Time.realtimeSinceStartup - DataConfigs.begintime;
            int tempGameDuration = (int)tempTimer;
            DataManager.GameDuration += tempGameDuration;
            DataManager.LoginCount += 1;

            string target = "log" + DataManager.LoginCount.ToString();
            string name = "" + tempGameDuration;
            string totalDuration = "" + DataManager.GameDuration;

            Operator.Instance().logEvent(target, name, totalDuration);
            DataConfigs.begintime = Time.realtimeSinceStartup;
        }
        else
        {
            DataConfigs.begintime = Time.realtimeSinceStartup;
        }

        // Runs on both pause and resume; it opens the pause UI only if the game is not already
        // frozen and the entry animation is over.
        if (mGameUIControl && Time.timeScale != 0 && CurrentState != GameState.EnterScence)
        {
            mGameUIControl.GamePause();
        }
    }

    private TrailRenderer[] trs;

    //更改飞机尾焰
    public void updatesmoke(float value)
    {
        // Sets the lifetime of every cached smoke trail, which changes how long the exhaust
        // appears.
        foreach (TrailRenderer tr in trs)
        {
            tr.time = value;
        }
    }
    /// <summary>
    /// Polled every 0.25 seconds until Distance passes the boss warning threshold; it then swaps
    /// itself for the WaitingBoss poll, so the warning fires only once.
    /// </summary>
    public void WaitingWarningSprite()
    {
        if (bossAI != null && Distance > bossAI.distance_warnning)
        {
            ShowUI(WarningUI);
            musicManager.playBackground("game_bosswarning");
            InvokeRepeating("WaitingBoss", 0.0f, 0.25f);
            CancelInvoke("WaitingWarningSprite");
            // Player firing is stopped during the warning, and the object above DrawComb's
            // transform is hidden.
            Player.GetComponent<PlayerFireControl>().SetFire(false);
            DrawComb.Instance.transform.parent.gameObject.SetActive(false);
        }
    }

    public static void ReleasePool()
    {
    }

    /// <summary>
    /// Spawns the boss only after Distance passes distance_run and the warning sound has finished,
    /// or when the warning has no AudioSource.
    /// </summary>
    public void WaitingBoss()
    {
        AudioSource audio = WarningUI.GetComponent<AudioSource>();
        if (bossAI != null && Distance > bossAI.distance_run)
        {
            if (audio == null || !audio.isPlaying)
            {
                HideUI(WarningUI);

                // The clone's BossControl is cached before GetHpPoint, so the boss's starting HP
                // becomes the denominator of its health bar.
                GameObject bossClone = (GameObject)Instantiate(BossPrefab);
                bossClone.SetActive(true);
                bossControl = bossClone.GetComponent<BossControl>();
                GetHpPoint();
                CancelInvoke("WaitingBoss");
                musicManager.playBackground("bgm_boss");
                // Stamps the elapsed game time at which the boss fight began, read from
                // GameTimer's static instance.
                DataConfigs.BeginFightBossSencond = GameTimer.instance.GetDurationTime();
            }
        }
    }

    /// <summary>
    /// Both UI helpers ignore a missing object, so an unset WarningUI is not an error.
    /// </summary>
    public void ShowUI(GameObject go)
    {
        if (go)
        {
            go.SetActive(true);
        }
    }

    public void HideUI(GameObject go)
    {
        if (go)
        {
            go.SetActive(false);
        }
    }

    //通关失败开始时调用
    public void GameFail()
    {
        //镜头禁止振动
        CameraControl[] tempCam = CameraScence.GetComponents<CameraControl>();
        // Disabling the camera controls stops any shake, and also keeps the ExitScence state
        // branch in Update from touching them.
        foreach (CameraControl c in tempCam)
            c.enabled = false;

        //状态切换当失败时
        CurrentState = GameState.GameFail;
        // The score screen appears one second after failure.
        Invoke("ShowGameScore", 1.0f);
    }

    //关闭对话框后启动
    public void ShowGameScore()
    {
        if (mGameUIControl)
        {
            mGameUIControl.ShowScoreUI();
        }
    }

    /// <summary>
    /// Toggles pause by checking whether timeScale is exactly zero; unlike GamePause and
    /// GameContinue, it also pauses and resumes the music.
    /// </summary>
    public void _GamePause()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            Player.GetComponent<InputControl>().canMove = true;
            //恢复音乐
            musicManager.recover();
            PauseDelegate.GetInstance().BlueRelease();
        }
        else
        {
            Player.GetComponent<InputControl>().canMove = false;
            Time.timeScale = 0;
            //暂停音乐
            musicManager.pause();
            PauseDelegate.GetInstance().BluePress();
        }
    }

    /// <summary>
    /// Freezes time and player input but leaves the music playing.
    /// </summary>
    public void GamePause()
    {
        Player.GetComponent<InputControl>().canMove = false;
        Time.timeScale = 0;
        PauseDelegate.GetInstance().BluePress();

    }

    /// <summary>
    /// Always sets timeScale back to 1, which also ends any slow motion started by TimeSlow.
    /// </summary>
    public void GameContinue()
    {
        Time.timeScale = 1;
        Player.GetComponent<InputControl>().canMove = true;
        PauseDelegate.GetInstance().BlueRelease();

    }

    //电磁炮
    public void LauncherBomp()
    {
        // The study level uses no bombs from stock; in every other level, a bomb needs a positive
        // BoomCount and uses up one.
        if (!Application.loadedLevelName.Equals("Level_Study"))
        {
            if (DataManager.BoomCount <= 0)
            {
                return;
            }
            else
            {
                DataManager.BoomCount--;
            }
        }

        TalkingDataManager.OnUse("Boom", 1);
        DataConfigs.UsetBoomCount++;
        
        Vector3 bombPosi = Player.transform.position;
        // The bomb prefab is spawned from the pool 2 units below the player in y, at the prefab's
        // own rotation.
        bombPosi.y -= 2.0f;
        GetObject(BombSuper, bombPosi, BombSuper.transform.rotation);
        // The player is invincible for 2 seconds, until CanBeHit runs, and the scene camera shakes
        // hard for the same span.
        playerControl.status = BodyStatus.invincible;
        CameraScence.GetComponent<CameraControl>().ShakeBig(2.0f);
        musicManager.Play("game_bomb");
        Invoke("CanBeHit", 2.0f);
    }

    public void CanBeHit()
    {
        playerControl.CanHit();
    }

    //时间慢
    public void TimeSlow()
    {
        // Invoke counts scaled time, so the delay is multiplied by timescale: with 0.5 and 5, the
        // wait is 2.5 scaled seconds, which is 5 real seconds at half speed.
        Time.timeScale = timescale;
        Invoke("recoverytimeccale", slowtime * timescale);
    }

    public void recoverytimeccale()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// HP组件
    /// </summary>
    private bool ShowBossHp = false;

    /// <summary>
    /// Health at the moment GetHpPoint ran; used as the full value for the boss bar.
    /// </summary>
    private float BossHP = 0;
    private float PlayerHP = 0;

    private bool ShowHealthWarning;

    private Vector3 PositionBossPrgHide;
    private Vector3 PositionBossPrgShow;

    /// <summary>
    /// Records the current boss and player HP as full values; it is called at level start and again
    /// when the boss spawns.
    /// </summary>
    private void GetHpPoint()
    {
        if (bossControl != null)
        {
            BossHP = bossControl.HealthPoint;
        }
        if (playerControl)
        {
            PlayerHP = playerControl.HealthPoint;
        }
    }

    public void UpdateHpPrg()
    {
        // Boss bar fill is current HP over the HP at spawn; for example, 500 of 2000 shows 0.25.
        if (ShowBossHp)
            HpPrgBoss.value = bossControl.HealthPoint / BossHP;
    }

    //设置玩家血量
    public void UpdatePlayerHpPrg()
    {
        // Does nothing without a UI or when ShowPlayerHp is off.
        if (mGameUIControl && ShowPlayerHp)
        {
            // Fill is current HP over PlayerMaxHp; for example, 30 of 120 gives 0.25.
            HpPrgPlayer.value = playerControl.HealthPoint / playerControl.PlayerMaxHp;
            //播放动画

            float temp = HpPrgPlayer.value;
            if (HpPrgPlayer.value > DataConfigs.HealthWarnning)
            {
                ShowHealthWarning = false;
                mGameUIControl.HealthWarnnning.gameObject.SetActive(true);
                Invoke("HideHealthWarning", 1f);
            }

            // The blood overlay tweens its x-scale from the previous fraction to the new one, so a
            // drop from 0.8 to 0.5 animates 0.8 to 0.5 and then saves 0.5 for the next call.
            BloodTweenScale.from = new Vector3(LastBloodValue, 1f, 1f);
            BloodTweenScale.to = new Vector3(temp, 1f, 1f);

            BloodTweenAlpha.tweenFactor = 0f;
            BloodTweenScale.tweenFactor = 0f;
            BloodTweenAlpha.Play();
            BloodTweenScale.Play();
            LastBloodValue = temp;
            //显示警告
            Debug.Log("HpPrgPlayer.value:" + HpPrgPlayer.value);
            // At or below the warning threshold, the health warning tween is shown and played in a
            // loop.
            if (HpPrgPlayer.value <= DataConfigs.HealthWarnning)
            {
                mGameUIControl.HealthWarnnning.gameObject.SetActive(true);
                mGameUIControl.HealthWarnnning.enabled = true;
                mGameUIControl.HealthWarnnning.Play(true);
            }
            else
            {
                if (mGameUIControl.HealthWarnnning.gameObject.activeSelf && ShowHealthWarning)
                {
                    mGameUIControl.HealthWarnnning.enabled = false;
                    mGameUIControl.HealthWarnnning.ResetToBeginning();
                    mGameUIControl.HealthWarnnning.gameObject.SetActive(false);
                }
            }
        }
    }

    public void HideHealthWarning()
    {
        mGameUIControl.HealthWarnnning.gameObject.SetActive(false);
        ShowHealthWarning = true;
    }

    //显示boss血量条
    public void ShowBossHPPrg()
    {
        if (mGameUIControl)
        {
            mGameUIControl.ShowBossHPSlider();
        }
        ShowBossHp = true;
    }

    //隐藏boss血量条
    public void HideBossHpBar()
    {
        if (mGameUIControl)
        {
            mGameUIControl.HideBossHpSlider();
        }
        ShowBossHp = false;
    }

    //增加飞机血量
    private int AddHpValue = 0;

    private Dictionary<int, List<EnemyControl>> EnemyDict;
    private Dictionary<int, List<BulletControl>> BulletDict;

    /// <summary>
    /// Sets, rather than adds to, the pending heal, then heals 1 HP at once and 1 more every 0.04
    /// seconds; for example, a value of 30 fills in about 1.2 seconds unless max HP is reached
    /// first.
    /// </summary>
    public void AddPlayerHp(int value)
    {
        AddHpValue = value;
        // Prevents a second repeating timer when a heal arrives while another is still running.
        if (!IsInvoking("PlayerHPUpdate"))
        {
            InvokeRepeating("PlayerHPUpdate", 0.0f, 0.04f);
        }
        PlayerHPUpdate();
        UpdatePlayerHpPrg();
    }

    /// <summary>
    /// Each tick adds 1 HP while both room below max and pending heal remain; otherwise it stops
    /// the timer, clamps HP to max and refreshes the bar.
    /// </summary>
    private void PlayerHPUpdate()
    {
        if (playerControl.HealthPoint < playerControl.PlayerMaxHp && AddHpValue > 0)
        {
            if (playerControl.HealthPoint < playerControl.PlayerMaxHp)
            {
                playerControl.HealthPoint += 1;
            }

            AddHpValue--;
            UpdatePlayerHpPrg();
        }
        else
        {
            AddHpValue = 0;
            CancelInvoke("PlayerHPUpdate");
            if (playerControl.HealthPoint > playerControl.PlayerMaxHp)
            {
                playerControl.HealthPoint = playerControl.PlayerMaxHp;
            }

            UpdatePlayerHpPrg();
            AddHpValue = 0;
        }
    }

    /// <summary>
    /// A negative value logs an error but is still applied.
    /// </summary>
    public void AddScore(int value)
    {
        if (value < 0)
        {
            Debug.LogError("加分为负数！！！");
        }
        currentScore += value;
    }

    /// <summary>
    /// Gold is stored with the same random offset as the score, so readers must subtract it through
    /// Deciphering.
    /// </summary>
    public void AddGold(int value)
    {
        currentGold += value;
    }

    /// <summary>
    /// 返回分数
    /// </summary>
    /// <returns></returns>
    public int GetScore()
    {
        // Removes the random offset; for example, an offset of 4321 and 100 points scored gives a
        // stored 4421 and a returned 100.
        return currentScore - randomvalue;
    }

    public bool ShowPlayerHp = true;
    /// <summary>
    /// Shared scratch fields: position holds the current bullet's position during CollisionCheck,
    /// and IsCollidedFighter also reads it.
    /// </summary>
    private Vector3 position;
    private BulletControl enemyBullet;
    /// <summary>
    /// 碰撞检测
    /// </summary>
    void CollisionCheck()
    {
        // Runs every 0.033 seconds. The order is: bomb circles, enemy bodies, lasers, the
        // ionization beam, the Bezier weapon, rockets, then bullets. All box tests use the x and z
        // plane only.
        if (Player == null)
        {
            return;
        }

        // Every enemy's test position is reset to its initPosition before any checks, so all tests
        // in this tick use that value.
        InitEnemyPosition();
        // Walks backwards so that removing destroyed circles does not skip entries; live circles
        // get this tick's damage, which is damage per second × deltaTime × BombPowerPercent.
        for (int i = propsCircle.Count - 1; i >= 0; i--)
        {
            if (propsCircle[i] == null)
            {
                propsCircle.Remove(propsCircle[i]);
            }
            else
            {
                propsCircle[i].AttackPower = propsCircle[i].AttackPowerSecond * Time.deltaTime * BombPowerPercent;
            }
        }

        // A destroyed enemy still in the list is skipped.
        for (int i = 0; i < Enemys.Count; i++)
        {
            if (playerControl == null || Enemys[i] == null)
            {
                continue;
            }
            EnemyCollisionCheck(Enemys[i]);
        }


        // A laser tagged Player grows upward and is cut at the nearest enemy it touches; a laser
        // tagged Enemy is cut at the player.
        if (LaserAll.Count >= 1)
        {
            for (int i = 0; i < LaserAll.Count; i++)
            {
                bool isSpark = false;
                if (LaserAll[i].CompareTag("Player"))
                {
                   
                    BulletLaserControl laser = LaserAll[i];
                    // z1 is the lower end of the laser, at its centre minus half its length.
                    float z1 = laser.transform.position.z - laser.LaserLength / 2;
                    // The laser grows 5 units per tick until it passes twice its z_collition, so a
                    // laser with z_collition 40 stops growing above length 80.
                    if (laser.LaserLength <= laser.z_collition * 2)
                    {
                        laser.LaserLength = laser.LaserLength + 5;
                    }
                    int Index = -1;
                    // Finds the closest overlapping enemy above the laser's base; each hit
                    // shortens LaserLength, so later enemies must lie nearer to qualify, and Index
                    // ends on the nearest one.
                    for (int a = Enemys.Count, j = 0; j < a; j++)
                    {
                        if (Enemys[j] != null && Enemys[j].status != BodyStatus.notBeHit)
                        {
                            bool collided = IsCollided(Enemys[j].mPosition.x, Enemys[j].mPosition.z, 2 * Enemys[j].x_collition, 2 * Enemys[j].z_collition,
                            laser.transform.position.x, laser.transform.position.z, 2 * laser.x_collition, 2 * laser.z_collition);

                            if (collided)
                            {
                                float z2 = Enemys[j].mPosition.z - z1;
                                // For example, with base z1 = 10 and enemies at z 50 and 30, the
                                // first cuts the length to 40 and the second to 20, so the enemy
                                // at 30 is hit.
                                if (laser.LaserLength >= z2 && z2 > 0)
                                {
                                    laser.LaserLength = z2;
                                    Index = j;
                                    isSpark = true;
                                }
                            }
                        }

                    }

                    // Only the single nearest enemy takes laser damage; it is checked again
                    // because CheckHealthPoint calls in this loop may have changed it.
                    if (Index >= 0 && Enemys[Index] != null && Enemys[Index].status != BodyStatus.notBeHit)
                    {
                        // Damage is given per second and scaled by this tick's deltaTime.
                        laser.AttackPower = laser.AttackPowerSecond * Time.deltaTime;
                        Enemys[Index].InCollision(laser);
                        Enemys[Index].CheckHealthPoint();
                    }

                    //loadRocket碰撞检测
                    for (int k = 0; k < EnemyRockets.Count; k++)
                    {
                        // Rockets take laser damage when they overlap the beam and lie no farther
                        // from its base than the current, possibly cut, length; all such rockets
                        // are hit, not only the nearest.
                        bool collided = IsCollided(EnemyRockets[k].transform.position.x, EnemyRockets[k].transform.position.z, 2 * EnemyRockets[k].x_collition, 2 * EnemyRockets[k].z_collition,
                                         laser.transform.position.x, laser.transform.position.z, 2 * laser.x_collition, 2 * laser.z_collition);

                        if (collided)
                        {
                            float z2 = EnemyRockets[k].transform.position.z - z1;
                            if (laser.LaserLength >= z2)
                            {
                                EnemyRockets[k].InCollision(laser);
                                EnemyRockets[k].CheckHealthPoint();
                            }
                        }
                    }
                    //显示火花效果
                    if (isSpark)
                    {
                        // The spark effect is on only while the laser is stopped by an enemy, and
                        // is toggled only on change.
                        if (!laser.Spark.activeSelf)
                            laser.Spark.SetActive(true);
                    }
                    else
                    {
                        if (laser.Spark.activeSelf)
                            laser.Spark.SetActive(false);
                    }
                }
                else if (LaserAll[i].CompareTag("Enemy"))
                {
                    BulletLaserControl laser = LaserAll[i];
                    // An enemy laser fires downward: z1 is its top end, and the length is reset to
                    // full each tick before it is cut at the player.
                    float z1 = laser.transform.position.z + laser.LaserLength / 2;
                    laser.LaserLength = laser.z_collition * 2;

                    if (playerControl.status == BodyStatus.canBeHit)
                    {
                        bool collided = IsCollided(playerControl.transform.position.x, playerControl.transform.position.z, 2 * playerControl.x_collition, 2 * playerControl.z_collition,
                            laser.transform.position.x, laser.transform.position.z, 2 * laser.x_collition, 2 * laser.z_collition);
                        if (collided)
                        {
                            // The beam is cut a third of the player's z_collition above the
                            // player's centre; for example, top 100 and player at z 20 with
                            // z_collition 6 gives 100 − 22 = 78.
                            float z2 = z1 - (playerControl.transform.position.z + playerControl.z_collition / 3);
                            laser.LaserLength = z2;
                            laser.AttackPower = laser.AttackPowerSecond * Time.deltaTime;
                            playerControl.InCollision(laser);
                            playerControl.CheckHealthPoint();
                        }
                    }
                }
            }
        }

        // The ionization beam does fixed-step damage of 0.02 × damage per second each tick, not
        // deltaTime-scaled damage, and only while the player can be hit.
        if (ionizationLaser != null && playerControl.status == BodyStatus.canBeHit)
        {
            bool collided = IsCollided(playerControl.transform.position.x, playerControl.transform.position.z, 2 * playerControl.x_collition, 2 * playerControl.z_collition,
                    ionizationLaser.transform.position.x, ionizationLaser.transform.position.z, 2 * ionizationLaser.x_collition, 2 * ionizationLaser.z_collition);
            if (collided)
            {
                // At the 0.033-second tick rate this comes to about 60% of the stated damage per
                // second.
                ionizationLaser.AttackPower = ionizationLaser.AttackPowerSecond * 0.02f;
                playerControl.InCollision(ionizationLaser);
                playerControl.CheckHealthPoint();
            }
        }

        //bezil曲线武器
        if (PlayerFigher)
        {
            // The Bezier weapon locks onto one enemy; its curve end, BezierPoints[3], chases or
            // snaps to that target.
            Bezil BezilControl = PlayerFigher.GetComponent<Bezil>();
            // The target is the hittable enemy with the smallest x gap to the curve start, more
            // than 5 units above it in z, and within attackRange; 300 is the starting cap on that
            // gap.
            float minDis = 300f;
            float dis = 0;
            int minIndex = -1;
            float screenMargin = 5;

            for (int i = 0; i < Enemys.Count; i++)
            {
                if (Enemys[i] != null && Enemys[i].status == BodyStatus.canBeHit)
                {
                    dis = Mathf.Abs(BezilControl.BezierPoints[0].x - Enemys[i].mPosition.x);
                    // A new enemy must lie inside the screen with a 5-pixel margin before it can
                    // be chosen; once it qualifies it is marked moveInScreen, and from then on the
                    // plain screen edges apply.
                    if (dis <= minDis && BezilControl.BezierPoints[0].z + 5 < Enemys[i].mPosition.z && dis <= BezilControl.attackRange)
                    {
                        ScreenPosition = CameraMain.WorldToScreenPoint(new Vector3(Enemys[i].mPosition.x, Enemys[i].mPosition.y, Enemys[i].mPosition.z));
                        if (Enemys[i].moveInScreen)
                        {
                            if (ScreenPosition.x > 0 && ScreenPosition.x < Screen.width && ScreenPosition.y > 0 && ScreenPosition.y < Screen.height)
                            {
                                minDis = dis;
                                minIndex = i;
                            }
                        }
                        else
                        {
                            if (ScreenPosition.x > screenMargin && ScreenPosition.x < Screen.width - screenMargin
                                && ScreenPosition.y > screenMargin && ScreenPosition.y < Screen.height - screenMargin)
                            {
                                minDis = dis;
                                minIndex = i;
                                Enemys[i].moveInScreen = true;
                            }
                        }
                    }
                }
            }

            float maxMoveSpeed = 100;
            if (minIndex >= 0 && Enemys[minIndex] != null && Enemys[minIndex].status == BodyStatus.canBeHit)
            {
                BezilControl.AimEnemy = true;
                // Switching to a different target restarts the prepare countdown, so damage begins
                // only after prepareTime runs out on the new enemy.
                if (BezilControl.EnemyBeHit != Enemys[minIndex])
                {
                    BezilControl.prepareTime = 0;
                    BezilControl.EnemyBeHit = Enemys[minIndex];
                }

                // In follow mode, while the Manhattan distance from the curve end to the enemy is
                // over 3, the end moves toward it at 100 units per second; for example, about 3.3
                // units per 0.033-second tick.
                if (BezilControl.FollowEnemy && Mathf.Abs(Enemys[minIndex].mPosition.x - BezilControl.BezierPoints[3].x) + Mathf.Abs(Enemys[minIndex].mPosition.z - BezilControl.BezierPoints[3].z) > 3)
                {
                    float distanceX = Enemys[minIndex].mPosition.x - BezilControl.BezierPoints[3].x;
                    float distanceZ = Enemys[minIndex].mPosition.z - BezilControl.BezierPoints[3].z;
                    float distance = Mathf.Sqrt(distanceX * distanceX + distanceZ * distanceZ);

                    BezilControl.BezierPoints[3].x += maxMoveSpeed * (distanceX / distance) * Time.deltaTime;
                    BezilControl.BezierPoints[3].z += maxMoveSpeed * (distanceZ / distance) * Time.deltaTime;
                }
                else
                {
                    // Once close, or when not following, the end snaps to the enemy projected 10
                    // units nearer the camera in screen depth, and damage applies after the
                    // prepare countdown.
                    Vector3 TempScreenPos = CameraMain.WorldToScreenPoint(Enemys[minIndex].mPosition);
                    TempScreenPos.z -= 10;
                    BezilControl.BezierPoints[3] = CameraMain.ScreenToWorldPoint(TempScreenPos);
                    if (BezilControl.prepareTime <= 0)
                    {
                        PlayerFigher.AttackPower = PlayerFigher.AttackPowerSecond * Time.deltaTime;
                        Enemys[minIndex].InCollision(PlayerFigher);
                        Enemys[minIndex].CheckHealthPoint();
                    }
                    else
                    {
                        BezilControl.prepareTime -= Time.deltaTime;
                    }
                }
            }
            else
            {
                if (BezilControl.FollowEnemy)
                {
                    float distanceX = Player.transform.position.x - BezilControl.BezierPoints[3].x;
                    // With no target in follow mode, the curve end drifts toward a point 75 units
                    // ahead of the player in z; without follow mode, aiming simply turns off.
                    float distanceZ = Player.transform.position.z + 75 - BezilControl.BezierPoints[3].z;
                    float distance = Mathf.Sqrt(distanceX * distanceX + distanceZ * distanceZ);

                    BezilControl.BezierPoints[3].x += maxMoveSpeed * (distanceX / distance) * Time.deltaTime;
                    BezilControl.BezierPoints[3].z += maxMoveSpeed * (distanceZ / distance) * Time.deltaTime;
                }
                else
                {
                    BezilControl.AimEnemy = false;
                }
            }
        }

        // The player's box edges are computed once here and reused for every enemy bullet below.
        float ps_x_min = Player.transform.position.x - playerControl.x_collition;
        float ps_x_max = Player.transform.position.x + playerControl.x_collition;
        float ps_z_min = Player.transform.position.z - playerControl.z_collition;
        float ps_z_max = Player.transform.position.z + playerControl.z_collition;

        //Rocket碰撞检测
        for (int i = 0; i < EnemyRockets.Count; i++)
        {
            bool destroyed = false;
            for (int j = 0; j < propsCircle.Count; j++)
            {
                float zLength = EnemyRockets[i].transform.position.z - propsCircle[j].transform.position.z;
                float xLength = EnemyRockets[i].transform.position.x - propsCircle[j].transform.position.x;
                float radius = propsCircle[j].transform.localScale.x / 2;
                // Circle test without a square root: squared distance minus squared radius; for
                // example, an offset of (3, 4) against a circle of scale 10, so radius 5, gives 9
                // + 16 − 25 = 0, which counts as a hit.
                float value = zLength * zLength + xLength * xLength - radius * radius;
                if (value <= 0)
                {
                    EnemyRockets[i].AttackInCollision(propsCircle[j].AttackPower);
                    // A result of −1 from CheckHealthPoint stops further circle damage to this
                    // rocket.
                    if (EnemyRockets[i].CheckHealthPoint() == -1)
                    {
                        destroyed = true;
                        break;
                    }
                }
            }

            if (destroyed)
            {
                break;
            }
            //玩家碰撞检测

            if (IsCollided(
                              x1: EnemyRockets[i].transform.position.x,
                              y1: EnemyRockets[i].transform.position.z,
                              w1: 2 * EnemyRockets[i].x_collition,
                              h1: 2 * EnemyRockets[i].z_collition,
                              x2: Player.transform.position.x,
                              y2: Player.transform.position.z,
                              w2: 2 * playerControl.x_collition,
                              h2: 2 * playerControl.z_collition
                               )
                              && playerControl.status != BodyStatus.notBeHit
                )
            {
                // Rocket and player damage each other, and both health checks run after both hits
                // are applied.
                EnemyRockets[i].InCollision(playerControl);
                playerControl.InCollision(EnemyRockets[i]);
                EnemyRockets[i].CheckHealthPoint();
                playerControl.CheckHealthPoint();
            }
        }
        // Player bullets tagged PlayerBullet share this list with enemy bullets, and the tag
        // decides which targets are tested.
        for (int i = 0; i < EnemyBullets.Count; i++)
        {
            enemyBullet = EnemyBullets[i];
            position = enemyBullet.transform.position;


            if (enemyBullet.CompareTag("PlayerBullet"))
            {

                for (int j = 0; j < Enemys.Count; j++)
                {
                    float Eny_x_min = Enemys[j].mPosition.x - Enemys[j].x_collition;
                    float Eny_x_max = Enemys[j].mPosition.x + Enemys[j].x_collition;
                    float Eny_z_min = Enemys[j].mPosition.z - Enemys[j].z_collition;
                    float Eny_z_max = Enemys[j].mPosition.z + Enemys[j].z_collition;
                    // A point-in-box test of the bullet's centre against each enemy's box, with
                    // strict edges; either side in the notBeHit state blocks the hit.
                    if (position.x > Eny_x_min && position.x < Eny_x_max
                        && position.z > Eny_z_min && position.z < Eny_z_max
                        && enemyBullet.status != BodyStatus.notBeHit && Enemys[j].status != BodyStatus.notBeHit)
                    {
                        enemyBullet.InCollision(Enemys[j]);
                        Enemys[j].InCollision(enemyBullet);
                        enemyBullet.CheckHealthPoint();
                        Enemys[j].CheckHealthPoint();
                    }
                }

                for (int j = 0; j < EnemyRockets.Count; j++)
                {
                    // The bullet counts as a zero-size box, so this is effectively a point test
                    // against the rocket's box.
                    bool collided = IsCollided(x1: position.x, y1: position.z, w1: 0f, h1: 0f,
                        x2: EnemyRockets[j].transform.position.x, y2: EnemyRockets[j].transform.position.z, w2: 2 * EnemyRockets[j].x_collition, h2: 2 * EnemyRockets[j].z_collition);
                    if (collided)
                    {
                        enemyBullet.InCollision(EnemyRockets[j]);
                        EnemyRockets[j].InCollision(enemyBullet);
                        enemyBullet.CheckHealthPoint();
                        EnemyRockets[j].CheckHealthPoint();
                    }
                }
            }
            else if (enemyBullet.CompareTag("EnemyBullet"))
            {
                // Enemy bullets are tested against bomb circles, then enemy protectors, then the
                // player.
                bool destroyed = false;
                for (int j = 0; j < propsCircle.Count; j++)
                {
                    float zLength = enemyBullet.transform.position.z - propsCircle[j].transform.position.z;
                    float xLength = enemyBullet.transform.position.x - propsCircle[j].transform.position.x;
                    float radius = propsCircle[j].transform.localScale.x / 2;
                    float value = zLength * zLength + xLength * xLength - radius * radius;
                    if (value <= 0)
                    {
                        enemyBullet.AttackInCollision(propsCircle[j].AttackPower);
                        if (enemyBullet.CheckHealthPoint() == -1)
                        {
                            destroyed = true;
                            break;
                        }
                    }

                }
                if (destroyed)
                {
                    break;
                }
                //protector碰撞检测
                for (int j = 0; j < Protectors.Count; j++)
                {
                    // Protector and bullet damage each other on box overlap; this test does not
                    // check either side's status.
                    if (IsCollided(
                                  x1: Protectors[j].transform.position.x,
                                  y1: Protectors[j].transform.position.z,
                                  w1: 2 * Protectors[j].x_collition,
                                  h1: 2 * Protectors[j].z_collition,
                                  x2: enemyBullet.transform.position.x,
                                  y2: enemyBullet.transform.position.z,
                                  w2: enemyBullet.x_collition,
                                  h2: enemyBullet.z_collition
                                   ))
                    {
                        Protectors[j].InCollision(enemyBullet);
                        enemyBullet.InCollision(Protectors[j]);
                        enemyBullet.CheckHealthPoint();
                        Protectors[j].CheckHealthPoint();
                    }
                }
                //玩家碰撞检测
                if (position.x > ps_x_min && position.x < ps_x_max
                    && position.z > ps_z_min && position.z < ps_z_max
                    && enemyBullet.status != BodyStatus.notBeHit && playerControl.status != BodyStatus.notBeHit)
                {
                    // Mutual damage, as with enemies; the status checks in the condition above
                    // keep invincible players and notBeHit bullets from taking hits.
                    enemyBullet.InCollision(playerControl);
                    playerControl.InCollision(enemyBullet);
                    enemyBullet.CheckHealthPoint();
                    playerControl.CheckHealthPoint();

                }
            }
        }
    }

    /// <summary>
    /// Copies each enemy's initPosition into mPosition, the value that all collision and targeting
    /// code in this tick reads.
    /// </summary>
    private void InitEnemyPosition()
    {
        for (int i = 0, length = Enemys.Count; i < length; i++)
        {
            Enemys[i].mPosition = Enemys[i].initPosition;
        }
    }

    /// <summary>
    /// Applies bomb-circle damage to one enemy and then tests contact with the player; returns
    /// early once an enemy reports −1 from CheckHealthPoint.
    /// </summary>
    private void EnemyCollisionCheck(EnemyControl Enemy)
    {
        for (int j = 0; j < propsCircle.Count; j++)
        {
            float zLength = Enemy.mPosition.z - propsCircle[j].transform.position.z;
            float xLength = Enemy.mPosition.x - propsCircle[j].transform.position.x;
            // The circle's radius is widened by the enemy's x_collition, so an enemy counts as hit
            // when its half-width edge touches the circle.
            float radius = propsCircle[j].transform.localScale.x / 2 + Enemy.x_collition;
            float value = zLength * zLength + xLength * xLength - radius * radius;
            if (value <= 0)
            {
                Enemy.AttackInCollision(propsCircle[j].AttackPower);
                if (Enemy.CheckHealthPoint() == -1)
                {
                    return;
                }
            }

        }
        //玩家碰撞检测
        if (!Enemy.isTank)
        {
            // Tanks are excluded from this test, so they never damage the player by contact.
            if (IsCollided(
                             x1: Enemy.mPosition.x,
                             y1: Enemy.mPosition.z,
                             w1: 2 * Enemy.x_collition,
                             h1: 2 * Enemy.z_collition,
                             x2: Player.transform.position.x,
                             y2: Player.transform.position.z,
                             w2: 2 * playerControl.x_collition,
                              h2: 2 * playerControl.z_collition)
                              && Enemy.status != BodyStatus.notBeHit
                              && playerControl.status != BodyStatus.notBeHit)
            {
                Enemy.InCollision(playerControl);
                playerControl.InCollision(Enemy);
                Enemy.CheckHealthPoint();
                playerControl.CheckHealthPoint();
            }
        }
    }

    /// <summary>
    /// Tests two segments in the x and z plane; a quick bounding-box check rejects segments whose
    /// extents do not overlap.
    /// </summary>
    private bool lineIntersectCheck(Vector3 l1p1, Vector3 l1p2, Vector3 l2p1, Vector3 l2p2)
    {
        // Quick bounding box rejection.
        if ((l1p1.x > l2p1.x && l1p1.x > l2p2.x && l1p2.x > l2p1.x && l1p2.x > l2p2.x)
            || (l1p1.x < l2p1.x && l1p1.x < l2p2.x && l1p2.x < l2p1.x && l1p2.x < l2p2.x)
            || (l1p1.z > l2p1.z && l1p1.z > l2p2.z && l1p2.z > l2p1.z && l1p2.z > l2p2.z)
            || (l1p1.z < l2p1.z && l1p1.z < l2p2.z && l1p2.z < l2p1.z && l1p2.z < l2p2.z))
        {
            return false;
        }

        // Each value is a 2D cross product; ud and ua give the sides of segment 1's line on which
        // the two ends of segment 2 lie, and ub and uc do the same the other way round.
        float ud = (l1p2.x - l1p1.x) * (l2p1.z - l1p1.z) - (l2p1.x - l1p1.x) * (l1p2.z - l1p1.z);
        float ua = (l1p2.x - l1p1.x) * (l2p2.z - l1p1.z) - (l2p2.x - l1p1.x) * (l1p2.z - l1p1.z);
        float ub = (l2p2.x - l2p1.x) * (l1p1.z - l2p1.z) - (l1p1.x - l2p1.x) * (l2p2.z - l2p1.z);
        float uc = (l2p2.x - l2p1.x) * (l1p2.z - l2p1.z) - (l1p2.x - l2p1.x) * (l2p2.z - l2p1.z);
        // The segments cross when each straddles the other's line, meaning the products are not
        // positive; touching endpoints count as intersecting.
        if (ud * ua <= 0.0f && ub * uc <= 0.0f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Reports an overlap when any edge of one polygon crosses any edge of the other, closing each
    /// polygon by wrapping from the last node to the first.
    /// </summary>
    private bool PolygonIntersectCheck(Polygon p1, Polygon p2)
    {
        for (int i = 0; i < p1.nodes.Count; i++)
        {
            for (int j = 0; j < p2.nodes.Count; j++)
            {
                // An edge pair is tested even when one polygon lies wholly inside the other; such
                // a case has no crossing edges and returns false here.
                if (lineIntersectCheck(p1.nodes[i], p1.nodes[(i + 1) % p1.nodes.Count], p2.nodes[j], p2.nodes[(j + 1) % p2.nodes.Count]))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// After a bounding-box rejection, the point is inside when it lies on the same side of every
    /// edge; this holds for convex polygons in either winding order.
    /// </summary>
    private bool PointInPolygonCheck(Vector3 p1, Polygon p2)
    {
        if (p1.x > p2.Max_X || p1.x < p2.Min_X || p1.z > p2.Max_Y || p1.z < p2.Min_Y)
        {
            return false;
        }
        // The side of the first edge seeds the comparison; a zero, meaning the point lies on the
        // edge, is replaced by the first non-zero side found later.
        int outlinetype = PointOnLineSide(p1, p2.nodes[0], p2.nodes[1]);
        for (int i = 0; i < p2.nodeCount; i++)
        {
            int templinetype = PointOnLineSide(p1, p2.nodes[i], p2.nodes[(i + 1) % p2.nodeCount]);
            if (templinetype != 0)
            {
                if (outlinetype == 0)
                {
                    outlinetype = templinetype;
                }

                if (outlinetype != templinetype)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the sign of the 2D cross product of (p − start) and (end − start): 1, −1, or 0 when
    /// the point lies on the line.
    /// </summary>
    private int PointOnLineSide(Vector3 p, Vector3 LineStart, Vector3 LineEnd)
    {
        Vector2 X1 = new Vector2(p.x - LineStart.x, p.z - LineStart.z);
        Vector2 X2 = new Vector2(LineEnd.x - LineStart.x, LineEnd.z - LineStart.z);
        // For example, start (0,0), end (1,0) and p at z = 1 give X1 = (0,1) and X2 = (1,0), so
        // the cross product is 0·0 − 1·1 = −1.
        float clssType = X1.x * X2.y - X1.y * X2.x;
        if (clssType > 0)
        {
            return 1;
        }
        else
        if (clssType < 0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// World-space bounds of the visible area, set by InitScreenPos; AutoDestroyBullet treats
    /// rightbottom as the minimum and lefttop as the maximum in x and z.
    /// </summary>
    public Vector3 lefttop, rightbottom;
    /// <summary>
    /// 初始化屏幕四个顶点位置
    /// </summary>
    public void InitScreenPos()
    {
        // Projects two opposite screen corners at depth 65 from the main camera: pixel (width,
        // height) goes into lefttop and pixel (0, 0) into rightbottom.
        float cam_height = Screen.height;
        float cam_width = Screen.width;
        float cam_height_min = 0;
        float cam_width_min = 0;
        Vector3 screenCorner = new Vector3(cam_width, cam_height, 65);
        lefttop = CameraMain.ScreenToWorldPoint(screenCorner);

        screenCorner = new Vector3(cam_width_min, cam_height_min, 65);

        rightbottom = CameraMain.ScreenToWorldPoint(screenCorner);
    }

    private Vector3 emenyBulletPos;

    //物体移出镜头范围时自动消失
    public void AutoDestroyBullet()
    {
        // Walks backwards so that removing items from the list does not skip entries; anything
        // outside the x and z bounds is culled.
        for (int i = EnemyBullets.Count - 1; i >= 0; i--)
        {
            emenyBulletPos = EnemyBullets[i].transform.position;

            // Followed rockets without a trail take a shorter path; other bullets may also end in
            // the trail-fade case.
            if (EnemyBullets[i].followRoket && !EnemyBullets[i].trailBullet)
            {
                if ((emenyBulletPos.x < rightbottom.x || emenyBulletPos.x > lefttop.x || emenyBulletPos.z < rightbottom.z || emenyBulletPos.z > lefttop.z))
                {
                    bullet = EnemyBullets[i];
                    EnemyBullets.Remove(bullet);
                    DestroyBulletSfx(bullet.gameObject);
                    // Bullets that move with a parent are only deactivated and have their tweens
                    // stopped; other bullets are disabled and returned to the pool.
                    if (bullet.moveFromFather)
                    {
                        bullet.gameObject.SetActive(false);
                        if (bullet.gameObject.GetComponents<iTween>() != null)
                        {
                            iTween.Stop(bullet.gameObject);
                        }
                    }
                    else
                    {
                        bullet.enabled = false;
                        DestroyObject(bullet.gameObject);
                    }
                }
            }
            else
            {
                if ((emenyBulletPos.x < rightbottom.x || emenyBulletPos.x > lefttop.x || emenyBulletPos.z < rightbottom.z || emenyBulletPos.z > lefttop.z))
                {
                    bullet = EnemyBullets[i];
                    EnemyBullets.Remove(bullet);
                    DestroyBulletSfx(bullet.gameObject);
                    if (bullet.moveFromFather)
                    {
                        bullet.gameObject.SetActive(false);
                        if (bullet.gameObject.GetComponents<iTween>() != null)
                        {
                            iTween.Stop(bullet.gameObject);
                        }
                    }
                    else if (bullet.trailBullet)
                    {
                        // A trailed bullet is not despawned; it is flagged so it can let its trail
                        // fade out.
                        bullet.trailToDie = true;
                    }
                    else
                    {
                        bullet.enabled = false;
                        DestroyObject(bullet.gameObject);
                    }
                }
            }

        }

        // Rockets use the same three ways of leaving as bullets.
        for (int i = EnemyRockets.Count - 1; i >= 0; i--)
        {
            emenyBulletPos = EnemyRockets[i].transform.position;
            if ((emenyBulletPos.x < rightbottom.x || emenyBulletPos.x > lefttop.x || emenyBulletPos.z < rightbottom.z || emenyBulletPos.z > lefttop.z))
            {
                bullet = EnemyRockets[i];
                EnemyRockets.Remove(bullet);
                DestroyBulletSfx(bullet.gameObject);
                if (bullet.moveFromFather)
                {
                    bullet.gameObject.SetActive(false);
                    if (bullet.gameObject.GetComponents<iTween>() != null)
                    {
                        iTween.Stop(bullet.gameObject);
                    }
                }
                else if (bullet.trailBullet)
                {
                    bullet.trailToDie = true;
                }
                else
                {
                    bullet.enabled = false;
                    DestroyObject(bullet.gameObject);
                }
            }
        }

        for (int i = Props.Count - 1; i >= 0; i--)
        {
            // Props are tested in screen pixels through the main camera and removed once they are
            // more than 5 pixels past any edge.
            BSPosition = Camera.main.WorldToScreenPoint(Props[i].transform.position);
            if (BSPosition.x < -5 || BSPosition.x > Screen.width + 5 || BSPosition.y < -5 || BSPosition.y > Screen.height + 5)
            {
                prop = Props[i];
                Props.Remove(prop);
                DestroyObject(prop.gameObject);

            }
        }

    }

    private Vector3 BSPosition;
    private BulletControl bullet;
    private PropsControl prop;
    /// <summary>
    /// 销毁子弹特效
    /// </summary>
    /// <param name="bullet"></param>
    private void DestroyBulletSfx(GameObject bullet)
    {
        // Stops the looping of the bullet's own effect and of its fog effect, so the particles
        // finish instead of repeating.
        ParticleEmit particles = bullet.GetComponent<ParticleEmit>();
        if (particles != null)
        {
            ParticleSystem Particle = particles.sfxObject;
            Particle.gameObject.GetComponent<ParticleSystem>().loop = false;
        }
        // Requires a BulletControl on the object; every caller in this file passes a bullet taken
        // from the bullet or rocket lists.
        BulletControl child = bullet.GetComponent<BulletControl>();
        if (child.bulletFog != null)
        {
            ParticleEmit particles1 = child.bulletFog.GetComponent<ParticleEmit>();
            if (particles1 != null)
            {
                ParticleSystem Particle1 = particles1.sfxObject;
                Particle1.gameObject.GetComponent<ParticleSystem>().loop = false;
            }
        }


    }

    //调用static前
    public static SpawnPool GetPool()
    {
        // Looks up the pool named "Pool" on first use and caches it in the static field that
        // GetObject and DestroyObject share.
        if (GamePool == null)
        {
            GamePool = PoolManager.Pools["Pool"];
        }
        return GamePool;
    }

    //自定义StaticObject函数

    public static GameObject GetObject(GameObject GO, Vector3 pos, Quaternion quat)
    {
        // Each GetObject overload fills the cached pool lazily, then spawns at the given position
        // and rotation.
        if (GamePool == null)
        {
            GamePool = PoolManager.Pools["Pool"];
        }

        // The prefab's transform is passed to the pool, and the spawned instance's GameObject is
        // returned.
        return GamePool.Spawn(GO.transform, pos, quat).gameObject;

    }

    public static GameObject GetObject(ParticleEmitter GO, Vector3 pos, Quaternion quat)
    {
        if (GamePool == null)
        {
            GamePool = PoolManager.Pools["Pool"];
        }

        return GamePool.Spawn(GO.transform, pos, quat).gameObject;

    }

    public static GameObject GetObject(ParticleSystem GO, Vector3 pos, Quaternion quat)
    {
        if (GamePool == null)
        {
            GamePool = PoolManager.Pools["Pool"];
        }

        return GamePool.Spawn(GO, pos, quat).gameObject;

    }



    public static void DestroyObject(GameObject GO)
    {

        // Calls to DestroyObject inside this class resolve to this method; objects the pool did
        // not spawn are left untouched.
        if (GamePool.IsSpawned(GO.transform))
        {
            GamePool.Despawn(GO.transform);
        }
    }

    /// <summary>
    /// 碰撞检测，图片放缩后坐标点也要改变
    /// </summary>
    public bool IsCollided(float x1, float y1, float w1, float h1, float x2, float y2, float w2, float h2)
    {

        // Boxes are given by centre and full size, and overlap needs the centre gap to be under
        // half the summed sizes on both axes; for example, x 0 and 3 with widths 4 and 4 give 6 <
        // 8, an overlap.
        return Mathf.Abs(x1 - x2) * 2 < (w1 + w2)
            && Mathf.Abs(y1 - y2) * 2 < (h1 + h2);
    }

    public static void AutoDetectQuality()
    {
        // Picks quality by core count; other counts keep the current quality level and frame rate.
        switch (SystemInfo.processorCount)
        {
            case 1:
                QualitySettings.currentLevel = QualityLevel.Fastest;
                Application.targetFrameRate = 30;
                break;
            case 2:
                QualitySettings.currentLevel = QualityLevel.Simple;
                Application.targetFrameRate = 30;
                break;
            case 4:
                QualitySettings.currentLevel = QualityLevel.Beautiful;
                Application.targetFrameRate = 30;
                break;
        }
        Debug.Log(String.Format("AutoQuality: Quality set to '{0}'{1}", QualitySettings.currentLevel, " (Android)")
                  );
    }
    /// <summary>
    /// Tests one bullet against one target while both have health left, using the target's polygon
    /// when UpdatePoly is set and its box otherwise.
    /// </summary>
    private void IsCollidedFighter(ObjectControl enemy, ObjectControl bullet)
    {
        if (enemy.HealthPoint > 0 && bullet.HealthPoint > 0)
        {
            // The polygon test uses the shared position field, which holds the last bullet
            // position stored by CollisionCheck.
            if (enemy.UpdatePoly && PointInPolygonCheck(position, enemy.poly))
            {
                if (bullet.status != BodyStatus.notBeHit && enemy.status != BodyStatus.notBeHit)
                {
                    bullet.InCollision(enemy);
                    enemy.InCollision(bullet);
                    bullet.CheckHealthPoint();
                    enemy.CheckHealthPoint();
                }
            }
            else
            if (!enemy.UpdatePoly)
            {
                // In the box case, the bullet's x_collition and z_collition are passed as its full
                // width and height.
                if (IsCollided(
                                 x1: enemy.transform.position.x,
                                 y1: enemy.transform.position.z,
                                 w1: 2 * enemy.x_collition,
                                 h1: 2 * enemy.z_collition,
                                 x2: bullet.transform.position.x,
                                 y2: bullet.transform.position.z,
                                  w2: bullet.x_collition,
                                  h2: bullet.z_collition)
                                  && bullet.status != BodyStatus.notBeHit
                                  && enemy.status != BodyStatus.notBeHit)
                {
                    bullet.InCollision(enemy);
                    enemy.InCollision(bullet);
                    bullet.CheckHealthPoint();
                    enemy.CheckHealthPoint();
                }
            }
        }
    }

    /// <summary>
    /// 解码操作
    /// </summary>
    public int Deciphering(int value)
    {
        // Removes the random offset from a stored gold or score value; for example, a stored 4350
        // with an offset of 4321 gives 29.
        value -= randomvalue; return value;
    }

    /// <summary>
    /// Set once in InitLevelScence and added as an offset to both currentScore and currentGold.
    /// </summary>
    private int randomvalue = 0;

}
