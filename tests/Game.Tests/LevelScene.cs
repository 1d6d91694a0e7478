using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level scene as the game joins it, for tests: SystemControl (entry animation, main and scene
/// cameras, music, player models, wingman, boss prefab, bomb), GameUIControl with its HUD, item bar
/// and blank windows, a TriggerPointManager, and the prefabs a level spawns (player and enemy
/// bullets, an enemy with a gun, coin/health/power-up drops).
///
/// Prefabs are active templates under an inactive "Prefabs" object, so their clones come out
/// active as Unity's do. <see cref="Load"/> registers the scene and loads it; <see cref="Register"/>
/// only registers it (for a test that reaches the level from other scenes); the fields are filled
/// when the scene is built. <see cref="Setup"/> runs after everything exists and before anything
/// wakes: change inspector fields or run state there. The main camera looks straight down from
/// y=65 (screen up is +z); the player starts at the origin, about 37 units from the top edge.
/// </summary>
public class LevelScene
{
	public const int Width = 480, Height = 800;

	public readonly string Name;
	public Action<LevelScene> Setup;

	public GameObject Root, Prefabs;
	public SystemControl System;
	public GameUIControl UI;
	public Camera MainCamera;
	public TriggerPointManager Triggers;
	public Device.PhoneActivity Phone;

	// Templates (prefabs).
	public GameObject PlayerPrefab, PlayerBullet, EnemyPrefab, EnemyBullet, BossPrefab, BombSuper, SceneCameraPrefab;
	public PropsControl Coin, HealthDrop, PowerUpDrop;

	public GameObject Player { get { return System.Player; } }
	public PlayerControl PlayerControl { get { return System.playerControl; } }
	public PlayerFireControl PlayerFire { get { return Player.GetComponent<PlayerFireControl>(); } }
	public LeftButtonControl ItemBar { get { return UI.Leftbutton; } }
	public int Score { get { return System.GetScore(); } }
	public int Gold { get { return System.Deciphering(System.currentGold); } }

	LevelScene(string name, Action<LevelScene> setup)
	{
		Name = name;
		Setup = setup;
	}

	/// <summary>Registers the level as the next scene in build order and loads the first scene.</summary>
	public static LevelScene Load(string name = "Level_01_Easy", Action<LevelScene> setup = null)
	{
		LevelScene scene = Register(name, setup);
		// Straight into the level: no prepare window has set the run's magnet or auto-bomb.
		GameUIControl.FirstCitie = false;
		DataConfigs.AutoBoomAttribute = false;
		EngineHost.LoadFirstScene();
		return scene;
	}

	public static LevelScene Register(string name = "Level_01_Easy", Action<LevelScene> setup = null)
	{
		// A fresh game's lives and revive state; a replayed level keeps what the game leaves.
		DataConfigs.LifeNum = 2;
		GameUIControl.NotReviveAfterDead = false;
		LevelScene scene = new LevelScene(name, setup);
		EngineHost.RegisterScene(name, scene.Build);
		return scene;
	}

	/// <summary>
	/// Runs the entry (scene animation, fly-in) until the camera scrolls and the player fires.
	/// </summary>
	public void Enter()
	{
		for (int i = 0; i < 300 && !(System.CurrentState == GameState.GameRunning && PlayerFire.fire); i++)
			EngineHost.Step();
		if (!PlayerFire.fire)
			throw new InvalidOperationException("the level entry did not finish");
	}

	/// <summary>
	/// A spawn point for <paramref name="num"/> enemies hovering at <paramref name="position"/> (main
	/// camera space), started when the scrolled distance reaches <paramref name="distance"/>; with
	/// <paramref name="fires"/> each shoots an enemy bullet straight down every
	/// <paramref name="interval"/> seconds.
	/// </summary>
	public TriggerPoint AddEnemies(Vector3 position, int num = 1, float distance = 0f, bool fires = false, float interval = 0.5f)
	{
		GameObject go = Part("TriggerPoint", Root);
		TriggerPoint point = go.AddComponent<TriggerPoint>();
		point.Enemy = EnemyPrefab;
		point.Num = num;
		point.Distance = distance;
		point.IntervalTime = 0.3f;
		point.restoreHP = true;
		point.StartPos = position;
		MovePath hover = new MovePath("hover");
		hover.speedortime = true;
		hover.time = 1000f;
		hover.easytype = iTween.EaseType.linear;
		hover.path = new Vector3[] { position, position + new Vector3(0f, 0f, -0.01f) };
		if (fires)
		{
			FireEditor gun = new FireEditor();
			gun.name = "Gun";
			gun.isfire = true;
			gun.fireCount = 1;
			gun.angleStart = 180f;
			gun.angleSpeed = 0f;
			gun.fireStartTime = 0f;
			gun.fireTime = 1000f;
			gun.fireEndTime = 1000f;
			gun.bulletIntervalTime = interval;
			gun.bulletSpeed = 20f;
			gun.changeToPlayer = false;
			hover.firelist.Add(gun);
		}
		point.MovePaths.Add(hover);
		return point;
	}

	/// <summary>Spawns a pick-up from the pool, as an enemy drop does.</summary>
	public PropsControl Drop(PropsControl prop, Vector3 position)
	{
		Prop drop = new Prop();
		drop.props = prop;
		drop.maxCount = 1;
		int before = System.Props.Count;
		drop.Appear(position, Global.GetLevel());
		return System.Props[before];
	}

	public static GameObject Part(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	public static T Part<T>(string name, GameObject parent) where T : Component
	{
		return Part(name, parent).AddComponent<T>();
	}

	// The score window's ShowScoreItems with its labels and kill-share count.
	public void AddScoreItems()
	{
		ShowScoreItems items = UI.ScoreUI.AddComponent<ShowScoreItems>();
		items.ScoreLabel = Part<UILabel>("Score", UI.ScoreUI);
		items.BestScoreLabel = Part<UILabel>("Best", UI.ScoreUI);
		items.PercentLabel = Part<UILabel>("Percent", UI.ScoreUI);
		items.AppraiseLabel = Part<UILabel>("Grade", UI.ScoreUI);
		items.KillPercent = Part<PersentAnimation>("Kill", UI.ScoreUI);
		items.KillPercent.ScoreLabel = items.KillPercent.gameObject.AddComponent<UILabel>();
	}

	void Build()
	{
		EngineHost.SetScreen(Width, Height);
		if (EngineHost.AndroidActivity == null)
			EngineHost.AndroidActivity = new Device.PhoneActivity();
		Phone = EngineHost.AndroidActivity as Device.PhoneActivity;
		// Run state as the prepare window leaves it; no first-run trial prompts, no wingman.
		DataManager.TryoutedCiTie = true;
		if (!PlayerPrefs.HasKey("Key_CurrentLiaoJiType"))
			DataManager.SaveValue("Key_CurrentLiaoJiType", (int)PlayerData.LiaojiType.None);

		Root = new GameObject("Level");
		Root.SetActive(false);
		Prefabs = new GameObject("Prefabs");
		Prefabs.SetActive(false);
		BuildPrefabs();

		MainCamera = Part<Camera>("CameraMain", Root);
		MainCamera.gameObject.tag = "MainCamera";
		MainCamera.transform.position = new Vector3(0f, 65f, 0f);
		MainCamera.transform.eulerAngles = new Vector3(90f, 0f, 0f);

		GameObject sys = Part("SystemControl", Root);
		sys.AddComponent<Animation>().AddClip("enter", 0.5f);
		System = sys.AddComponent<SystemControl>();
		System.CameraMain = MainCamera;
		System.CameraScence = SceneCameraPrefab.GetComponent<Camera>();
		System.musicManager = Part<MusicManager>("Music", Root);
		System.PlayerModel = new GameObject[] { PlayerPrefab, PlayerPrefab, PlayerPrefab, PlayerPrefab };
		System.liaoJi = BuildWingman();
		System.BossPrefab = BossPrefab;
		System.BombSuper = BombSuper;

		UI = BuildUI();
		System.mGameUIControl = UI;
		Triggers = Part<TriggerPointManager>("TriggerPointManager", Root);

		if (Setup != null)
			Setup(this);
		Root.SetActive(true);
	}

	void BuildPrefabs()
	{
		SceneCameraPrefab = Part("CameraScence", Prefabs);
		SceneCameraPrefab.AddComponent<Camera>();
		CameraControl cam = SceneCameraPrefab.AddComponent<CameraControl>();
		cam.Position = new Vector3(0f, 60f, 0f);
		cam.Angles = new Vector3(60f, 0f, 0f);
		cam.OrgionSpeed = 10f;
		cam.CurrentState = CameraState.Waiting;

		PlayerBullet = Part("PlayerBullet", Prefabs);
		PlayerBullet.tag = "PlayerBullet";
		PlayerBullet.AddComponent<BulletControl>().AttackPower = 10f;

		EnemyBullet = Part("EnemyBullet", Prefabs);
		EnemyBullet.tag = "EnemyBullet";
		BulletControl eb = EnemyBullet.AddComponent<BulletControl>();
		eb.AttackPower = 25f;
		eb.x_collition = eb.z_collition = 0.5f;

		EnemyPrefab = Part("Enemy", Prefabs);
		EnemyPrefab.tag = "Enemy";
		EnemyControl enemy = EnemyPrefab.AddComponent<EnemyControl>();
		enemy.restoreHP = 30f;
		enemy.Score = 100;
		enemy.Gold = 5;
		enemy.AttackPower = 50f;
		enemy.x_collition = enemy.z_collition = 2f;
		Part<FirePointViewMode>("Gun", EnemyPrefab).bullet = EnemyBullet;

		BossPrefab = Part("Boss", Prefabs);
		BossAI boss = BossPrefab.AddComponent<BossAI>();
		boss.distance_warnning = boss.distance_run = 1e6f;

		BombSuper = Part("BombSuper", Prefabs);
		BombSuper.transform.localScale = new Vector3(40f, 1f, 40f);
		BombSuper.AddComponent<PropsCircleControl>().AttackPowerSecond = 3000f;

		Coin = BuildDrop("gold_1", PropsType.gold_1);
		HealthDrop = BuildDrop("hpPlus", PropsType.hpPlus);
		PowerUpDrop = BuildDrop("PowerUp", PropsType.PowerUp);

		PlayerPrefab = BuildPlayer();
	}

	PropsControl BuildDrop(string name, PropsType type)
	{
		GameObject go = Part(name, Prefabs);
		PropsControl prop = go.AddComponent<PropsControl>();
		prop.m_PropType = type;
		prop.m_MinDistance = 4f;
		PropGoldMove move = go.AddComponent<PropGoldMove>();
		move.min_speed_x = 0.1f;
		move.max_speed_x = 0.2f;
		move.min_speed_z = -0.2f;
		move.max_speed_z = -0.1f;
		move.MinSpeedOfZ = -5f;
		return prop;
	}

	GameObject BuildPlayer()
	{
		GameObject player = Part("PlayerModel", Prefabs);
		player.tag = "Player";
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.AttackPower = 100f;
		control.x_collition = control.z_collition = 2f;
		control.Model = Part("Model", player);
		control.Shield = Part("Shield", player);
		control.CiTie = Part("CiTie", player);
		control.EatEffect = Part("EatEffect", player);
		control.Shield.SetActive(false);
		control.CiTie.SetActive(false);
		control.EatEffect.SetActive(false);
		player.AddComponent<InputControl>().player = player;

		// Gun: two power levels of one straight shot; the storage gun is an empty set of levels.
		PlayerFireTypeControl gun = Part<PlayerFireTypeControl>("Gun", player);
		gun.FirePower = new PlayerFirePowerControl[] { PowerLevel(gun.gameObject, 0.1f), PowerLevel(gun.gameObject, 0.05f) };
		PlayerFireTypeControl storage = Part<PlayerFireTypeControl>("StorageGun", player);
		PlayerFirePowerControl none = Part<PlayerFirePowerControl>("None", storage.gameObject);
		none.firePoint = new FireControl[0];
		storage.FirePower = new PlayerFirePowerControl[] { none, none, none, none };
		PlayerFireControl fire = player.AddComponent<PlayerFireControl>();
		fire.fireType = new PlayerFireTypeControl[] { gun, gun, gun, gun };
		fire.StorageBullet = storage;
		return player;
	}

	// The wingman: one gun for every bullet type, a power level per wingman level; level 2 fires
	// bullets of twice the player's power.
	PlayerLiaoJiControl BuildWingman()
	{
		PlayerLiaoJiControl wingman = Part<PlayerLiaoJiControl>("LiaoJi", Root);
		GameObject strongBullet = Part("WingmanBullet", Prefabs);
		strongBullet.tag = "PlayerBullet";
		strongBullet.AddComponent<BulletControl>().AttackPower = 20f;
		PlayerFireTypeControl gun = Part<PlayerFireTypeControl>("Gun", wingman.gameObject);
		gun.FirePower = new PlayerFirePowerControl[] { PowerLevel(gun.gameObject, 0.1f), PowerLevel(gun.gameObject, 0.1f, strongBullet) };
		wingman.FirePower = new PlayerFireTypeControl[] { gun, gun, gun };
		return wingman;
	}

	PlayerFirePowerControl PowerLevel(GameObject gun, float interval, GameObject bullet = null)
	{
		PlayerFirePowerControl power = Part<PlayerFirePowerControl>("Power", gun);
		FirePointPlayer point = Part<FirePointPlayer>("FirePoint", power.gameObject);
		point.bullet = bullet ?? PlayerBullet;
		point.intervalTime = interval;
		point.speed = 60f;
		power.firePoint = new FireControl[] { point };
		return power;
	}

	GameUIControl BuildUI()
	{
		GameObject ui = Part("GameUI", Root);
		GameUIControl c = ui.AddComponent<GameUIControl>();
		c.uiCamera = Part<Camera>("UICamera", ui).gameObject.AddComponent<UICamera>();
		c.panel = Part("Panel", ui).transform;
		c.panel_left = Part("PanelLeft", ui).transform;
		c.Leftbuttons = c.Rightbuttons = BuildItemBar();

		c.ReviveUI = Window("ReviveUI", ui);
		c.ReviveUI.AddComponent<ReviveUIControl>();
		c.PauseUI = Window("PauseUI", ui);
		c.BossInfoUI = Window("BossInfoUI", ui);
		c.ScoreUI = Window("ScoreUI", ui);
		c.EndlessScoreUI = Window("EndlessScoreUI", ui);
		c.CountUI = Window("CountUI", ui);
		c.WarningUI = Window("WarningUI", ui);
		c.BuyBoomUI = Window("BuyBoomUI", ui);
		c.BuyStorageBulletUI = Window("BuyStorageBulletUI", ui);
		c.BuyShieldUI = Window("BuyShieldUI", ui);
		c.BuyHealthPotUI = Window("BuyHealthPotUI", ui);
		c.UseBoomUI = Window("UseBoomUI", ui);
		c.EvaluateUI = Window("EvaluateUI", ui);
		c.GettedItemUI = Window("GettedItemUI", ui);
		c.StandarPassBossUI = Window("StandarPassBossUI", ui);
		c.HelpUI = Window("HelpUI", ui);
		c.BuyCitieTipUI = Window("BuyCitieTipUI", ui);
		c.CitieTipUI = Window("CitieTipUI", ui);
		c.FailTipUI = Window("FailTipUI", ui);
		c.BuyGoldWindow = Window("BuyGoldWindow", ui);
		c.StartGamePropWindowAndroid = Window("StartGamePropWindowAndroid", ui);
		c.topinfo = Part("TopInfo", ui);
		c.toppause = Part("TopPause", ui);

		c.PauseButton = Part<UIButton>("PauseButton", ui);
		c.HealthWarnnning = Part<TweenAlpha>("HealthWarning", ui);
		c.BossHpSlider = Part<UISlider>("BossHp", ui);
		c.PlayerHpSlider = Part<UISlider>("PlayerHp", ui);
		c.BloodAlpha = Part<UISprite>("Blood", ui);
		c.BloodTweenAlpha = c.BloodAlpha.gameObject.AddComponent<TweenAlpha>();
		c.BloodTweenScale = c.BloodAlpha.gameObject.AddComponent<TweenScale>();
		c.CoinsNumLabel = Part<UILabel>("Coins", ui);
		c.ScoreNumLabel = Part<UILabel>("Score", ui);
		c.BossHpEnterTweenPlay = Part<UIPlayTween>("BossHpEnter", ui);
		c.RemainderLifes = Part<UISprite>("Lifes", ui);
		c.pass = Part<UILabel>("Pass", ui);
		c.AudioOnOffLabel = Part<UILabel>("Audio", ui);

		c.m_ScoreLabelPrefab = ScoreLabel<TweenEvent>("ScoreLabel");
		c.ScoreLabelPrefab2 = ScoreLabel<TweenEventAbout>("AboutLabel");
		DrawComb comb = Part<DrawComb>("Comb", Part("CombPanel", ui));
		comb.m_Panel = comb.gameObject.AddComponent<UIPanel>();
		comb.NumSprite = Part<UISprite>("Num", Prefabs);
		comb.m_MiaoShaSprite = Part<UISprite>("MiaoSha", comb.gameObject);
		comb.m_MiaoshaTween = comb.m_MiaoShaSprite.gameObject.AddComponent<TweenScale>();
		comb.m_MiaoshaTweenAlpha = comb.m_MiaoShaSprite.gameObject.AddComponent<TweenAlpha>();
		c.m_DrawComb = comb;
		return c;
	}

	static GameObject Window(string name, GameObject parent)
	{
		GameObject go = Part(name, parent);
		go.SetActive(false);
		return go;
	}

	GameObject ScoreLabel<T>(string name) where T : TweenEvent
	{
		GameObject go = Part(name, Prefabs);
		go.AddComponent<T>().label = Part<UILabel>("Label", go);
		go.AddComponent<TweenAlpha>();
		return go;
	}

	GameObject BuildItemBar()
	{
		GameObject bar = Part("LeftButtons", Prefabs);
		LeftButtonControl c = bar.AddComponent<LeftButtonControl>();
		c.BoomButton = Part<UIButton>("Boom", bar);
		c.BoomSprite = c.BoomButton.gameObject.AddComponent<UISprite>();
		c.BoomCountLabel = Part<UILabel>("Count", c.BoomButton.gameObject);
		c.BoomNotEnough = c.BoomCountLabel.gameObject.AddComponent<TweenScale>();
		c.ShieldButton = Part<UIButton>("Shield", bar);
		c.ShieldCountLabel = Part<UILabel>("Count", c.ShieldButton.gameObject);
		c.ShieldNotEnough = c.ShieldCountLabel.gameObject.AddComponent<TweenScale>();
		c.HealthPotsButton = Part<UIButton>("HealthPots", bar);
		c.HealthpotsLable = Part<UILabel>("Count", c.HealthPotsButton.gameObject);
		c.HealthpotsNotEnough = c.HealthpotsLable.gameObject.AddComponent<TweenScale>();
		c.StorageBulletButton = Part<UIButton>("StorageBullet", bar);
		c.StorageBulletIcon = Part<UISprite>("Icon", c.StorageBulletButton.gameObject);
		c.leftbutton = bar.transform;
		c.bg = new UISprite[0];

		c.storageBulletManager = c.StorageBulletButton.gameObject.AddComponent<StorageBulletManager>();
		c.storageBulletManager.m_Sprite = Part<UISprite>("Dial", c.StorageBulletButton.gameObject);
		c.shieldManager = c.ShieldButton.gameObject.AddComponent<ShieldManager>();
		c.shieldManager.m_Sprite = Part<UISprite>("Dial", c.ShieldButton.gameObject);
		c.healthPotManager = c.HealthPotsButton.gameObject.AddComponent<HealthPotManager>();
		c.healthPotManager.m_Sprite = Part<UISprite>("Dial", c.HealthPotsButton.gameObject);
		return bar;
	}
}
