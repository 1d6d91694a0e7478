/*
 * Drives the main menu and the level result buttons end to end on the game's own components. Each
 * test builds its scene with the GameTest and MenuScene helpers, either directly or inside a
 * RegisterMenuScenes callback that EngineHost.LoadFirstScene runs as a scene load would. It then
 * advances frames through EngineHost and checks the shared static state in DataConfigs, Global and
 * LevelManager, the values saved through DataManager, and the active state of windows. Level
 * numbers count 0 to 4 for Easy and 5 to 9 for Normal, while scene names count from 1. For
 * example, 6 loads "Level_02_Normal" and 9 loads "Level_05_Normal".
 */
using System;
using System.Linq;
using System.Text.Json;
using Device;
using UnityEngine;
using Xunit;
using static MenuScene;

// The main menu (tabs, level map, prepare window, gold packs, ad wall, quitting, feedback, rating) and
// the result buttons that lead back, through the game's own classes.
public class MainMenuTests : GameTest
{
	// Steps frames until the scene has loaded (an asynchronous load takes a few frames).
	static void Loaded(string scene)
	{
		// The loop stops after 10 frames, so a scene that never loads fails the assertion below
		// rather than hanging the test.
		for (int i = 0; i < 10 && Application.loadedLevelName != scene; i++)
			EngineHost.Step();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	static AudioClip LastSound()
	{
		// The clip on the shared "NGUI Sound" source shows which sound the last click played.
		// GameObject.Find returns null if no sound has played yet, so calling this first would
		// throw.
		return GameObject.Find("NGUI Sound").GetComponent<AudioSource>().clip;
	}

	[Fact]
	public void Menu_OpensOnTheTabTheLastLevelChose()
	{
		Phone();
		// BackToPass leaves MainUIID 3: the store tab.
		MainUIControl menu = BuildMenu(3);
		// The gold window is opened before the first frame so the test can show that opening on
		// the store tab closes it, along with its close button.
		menu.Store_Window_BuyGold.SetActive(true);
		EngineHost.Step();
		Assert.True(menu.TabStoreToggle.value);
		Assert.False(menu.TabLevelToggle.value);
		Assert.False(menu.Store_Window_BuyGold.activeSelf);
		Assert.False(menu.Button_CloseGoldWindow.activeSelf);
	}

	[Fact]
	public void LevelMap_LockedCardShakes_OpenCardOpensThePrepareWindow()
	{
		Phone();
		// With 3 as the highest passed level, card 2 is open and card 3 shows its lock, as the
		// asserts below check.
		LevelManager.GetInstance().CurrentHighestLevelOfPassed = 3;
		DataConfigs.LastLevelNum = 2;
		// Starting from 0 makes both results visible: the locked click leaves the chosen level
		// unchanged, and the open click sets it to 2.
		DataConfigs.CurrentLevelNum = 0;
		MainUIControl menu = BuildMenu();
		UpdateCurrentLevelButton map = BuildLevelMap(menu);
		// The map centres the last level played; cards take clicks 2 s after they start.
		EngineHost.Run(2.1f);
		Assert.Equal(2, UpdateCurrentLevelButton.levelIndex);
		StartLoadLevel open = map.list[2].GetComponent<StartLoadLevel>();
		StartLoadLevel locked = map.list[3].GetComponent<StartLoadLevel>();
		Assert.False(map.LockSprites[2].activeSelf);
		Assert.True(map.LockSprites[3].activeSelf);

		// A locked card only starts its shake tween and plays the fail sound. It neither chooses
		// the level nor opens the prepare window.
		locked.gameObject.SendMessage("OnClick");
		Assert.True(locked.tween.enabled);
		Assert.Same(locked.FailAudio, LastSound());
		Assert.Equal(0, DataConfigs.CurrentLevelNum);
		Assert.False(menu.StartItem_Window.activeSelf);

		open.gameObject.SendMessage("OnClick");
		Assert.Same(open.SucessAudio, LastSound());
		Assert.Equal(2, DataConfigs.CurrentLevelNum);
		// Card index 2 becomes scene "Level_03_Easy" because scene names count from 1.
		Assert.Equal("Level_03_Easy", Global.loadLevelName);
		Assert.True(menu.StartItem_Window.activeSelf);
		Assert.False(menu.ChooseLevel_Window.activeSelf);
	}

	[Fact]
	public void PrepareWindow_BoostsLastOneRun_ThenTheLoadingSceneLoads()
	{
		// These are assigned inside the scene callback, because the objects only exist once
		// LoadFirstScene runs it.
		MainUIControl menu = null;
		AttributeItems prepare = null;
		RegisterMenuScenes(() =>
		{
			Phone();
			menu = BuildMenu();
			prepare = BuildPrepareWindow(false);
			// The prepare window built here replaces the menu's own window, so LoadLevel opens
			// this one.
			menu.StartItem_Window = prepare.gameObject;
		});
		EngineHost.LoadFirstScene();
		LevelManager.GetInstance().CurrentHighestLevelOfPassed = 3;
		// All three boost flags start cleared, so the asserts after StartHardGame show that the
		// buys set them.
		DataConfigs.GoldUpAttribute = DataConfigs.AutoBoomAttribute = DataConfigs.WeiXingAttribute = false;
		EngineHost.Step();

		// Level 2 chosen on the map.
		UpdateCurrentLevelButton.levelIndex = 1;
		menu.LoadLevel();
		// The hard start adds 5 to this level number: 1 + 5 = 6, which is "Level_02_Normal".
		DataConfigs.CurrentLevelNum = 1;
		Assert.True(prepare.gameObject.activeSelf);
		// Before any buy, the first bomb count label shows a count of 0.
		Assert.Equal("数量: 0", prepare.m_BoomCountLabel[0].text);
		prepare.BuyGoldUp();
		prepare.BuyAutoBoom();
		prepare.BuyWeiXing();
		prepare.StartHardGame();

		Assert.Equal(6, DataConfigs.CurrentLevelNum);
		Assert.Equal("Level_02_Normal", Global.loadLevelName);
		Assert.True(DataConfigs.GoldUpAttribute);
		Assert.True(DataConfigs.AutoBoomAttribute);
		Assert.True(DataConfigs.WeiXingAttribute);
		// The boost buys are spent on this run. The saved gold-up and auto-bomb counts read 0 and
		// the WeiXing key reads -1, while the flags above stay set.
		Assert.Equal(0, DataManager.GetSavedInt("Key_GoldCountUp_Count"));
		Assert.Equal(0, DataManager.GetSavedInt("Key_AutoBoom_Count"));
		Assert.Equal(-1, DataManager.GetSavedInt("Key_FANGYUWEIXING"));
		// One bomb is held for the run; the auto-bomb test below watches it being spent.
		Assert.Equal(1, DataManager.BoomCount);
		Loaded("LoadingScence");
	}

	// Level 1 reached as a player does: boosts bought in the prepare window, Start, the loading
	// screen (which then loads the level chosen), the level's entry.
	static LevelScene PlayFromPrepareWindow(Action<AttributeItems> buy, Action<LevelScene> setup = null)
	{
		AttributeItems prepare = null;
		RegisterMenuScenes(() =>
		{
			Phone();
			prepare = BuildPrepareWindow(true);
		});
		// The level is registered before the first scene loads so the loading screen can reach it
		// by name. The setup callback passes through so a test can change prefabs before the level
		// is built.
		LevelScene level = LevelScene.Register("Level_01_Easy", setup);
		EngineHost.LoadFirstScene();
		EngineHost.Step();
		// Level 0 makes StartEasyGame choose "Level_01_Easy".
		DataConfigs.CurrentLevelNum = 0;
		buy(prepare);
		prepare.StartEasyGame();
		Loaded("LoadingScence");
		// The test loads the chosen level itself, by the name StartEasyGame left in
		// Global.loadLevelName.
		Application.LoadLevel(Global.loadLevelName);
		Loaded("Level_01_Easy");
		level.Enter();
		return level;
	}

	[Fact]
	public void PrepareWindow_Magnet_DrawsInACoinFourteenUnitsAway()
	{
		LevelScene s = PlayFromPrepareWindow(p => p.BuyCitie());
		// The coin is placed 14 units along z from the player. The 2 s run must see it pulled in
		// and credited as exactly one coin's worth.
		s.Drop(s.Coin, s.Player.transform.position + new Vector3(0f, 0f, 14f));
		EngineHost.Run(2f);
		Assert.Equal(SystemControl.Gold_1_Num, s.Gold);
	}

	[Fact]
	public void PrepareWindow_AutoBomb_FiresOnALethalHit_AndThePlayerLivesOn()
	{
		LevelScene s = PlayFromPrepareWindow(p => p.BuyAutoBoom(), scene =>
		{
			// With this much HP the enemy never dies and keeps firing. A bullet power of 1000
			// makes any hit lethal, so only the auto bomb can keep the player alive.
			scene.EnemyPrefab.GetComponent<EnemyControl>().restoreHP = 1e6f;
			scene.EnemyBullet.GetComponent<BulletControl>().AttackPower = 1000f;
		});
		s.AddEnemies(new Vector3(0f, 0f, 15f), fires: true, interval: 1f);
		// The loop allows up to 90 frames for the bomb to go off and stops as soon as the count
		// reaches 0.
		for (int i = 0; i < 90 && DataManager.BoomCount > 0; i++)
			EngineHost.Step();
		Assert.Equal(0, DataManager.BoomCount);
		Assert.Equal(1, DataConfigs.UsetBoomCount);
		Assert.False(s.PlayerControl.IsDie);
		// Full HP and the invincible status after the bomb show that the lethal hit did no damage.
		Assert.Equal(s.PlayerControl.PlayerMaxHp, s.PlayerControl.HealthPoint);
		Assert.Equal(BodyStatus.invincible, s.PlayerControl.status);
	}

	[Fact]
	public void GoldPack_CreditsItsCrystalsAtOnce()
	{
		PhoneActivity phone = Phone();
		MainUIControl menu = StartMenu();
		BuyGoldButton pack = Build<BuyGoldButton>("Gold_18", b =>
		{
			b.m_Type = BuyGoldButton.MoneyCount.RMB_18_iOS;
			b.CostItem = 18;
			b.collider = Go("Blocker", false);
		});
		pack.gameObject.SendMessage("OnClick");
		// The RMB_18_iOS pack credits 10000 crystals, and the gold label follows immediately.
		Assert.Equal(10000, Gold);
		Assert.Equal("10000", menu.Label_Gold_Count.text);
		Assert.False(pack.collider.activeSelf);
		// The game credits at once: the carrier is never asked.
		Assert.Empty(phone.Payments);
	}

	[Fact]
	public void AdWall_CreditsItsCrystalsOnce()
	{
		Phone();
		MainUIControl menu = StartMenu();
		AdWall wall = Build<AdWall>("AdWall", w =>
		{
			w.adLabel = Add<UILabel>("AdLabel");
			w.LabelTween = w.adLabel.gameObject.AddComponent<TweenAlpha>();
			w.LabelTween.enabled = false;
		});
		Gold = 100;
		// What the ad wall's callback (PluginsManager.ReduceAdPointCB) saves once points are spent.
		DataManager.SaveValue("AdWallGold", 300);

		wall.GetFreeGold();
		EngineHost.Step();
		Assert.Equal(400, Gold);
		Assert.Equal("400", menu.Label_Gold_Count.text);
		Assert.Equal("你已获得300水晶", wall.adLabel.text);
		Assert.True(wall.LabelTween.enabled);
		// The saved wall balance is cleared after crediting, so the second GetFreeGold below adds
		// nothing.
		Assert.Equal(0, DataManager.GetSavedInt("AdWallGold"));

		wall.GetFreeGold();
		Assert.Equal(400, Gold);
	}

	[Fact]
	public void Quit_LogsTheSessionAndQuits_EscapeAsksThePhoneToExit()
	{
		PhoneActivity phone = Phone();
		MainUIControl menu = StartMenu();
		DataConfigs.begintime = Time.realtimeSinceStartup;
		// A session of 65.5 s is logged as 65, truncated to whole seconds, both in GameDuration
		// and in the event's two parameters.
		EngineHost.Run(65.5f, 0.5f);
		menu.ShowConfirmQuitGameWindow();
		menu.QuitGame();
		Assert.True(EngineHost.QuitRequested);
		Assert.False(menu.ConfirmQuitGameWindow.activeSelf);
		Assert.Equal(65, DataManager.GameDuration);
		Assert.Equal(1, DataManager.LoginCount);
		// The last phone event is a JSON object whose cName and parameters describe the session
		// log.
		JsonElement logged = JsonDocument.Parse(phone.Events.Last()).RootElement;
		Assert.Equal("log1", logged.GetProperty("cName").GetString());
		Assert.Equal("65", logged.GetProperty("cParams").GetString());
		Assert.Equal("65", logged.GetProperty("cParams2").GetString());

		// The phone's back key: the carrier's exit, with no session log.
		EngineHost.QuitRequested = false;
		// The event count is taken here so the test can show that the back key adds no log.
		int events = phone.Events.Count;
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.Step();
		Assert.True(EngineHost.QuitRequested);
		Assert.Equal(events, phone.Events.Count);
	}

	[Fact]
	public void Feedback_OpensTheMailWithTheDeviceDetails()
	{
		Email email = Add<Email>("Feedback");
		email.gameObject.SendMessage("OnClick");
		string url = EngineHost.OpenedURL;
		Assert.StartsWith("mailto:support%40mailhost.example?subject=", url);
		// Spaces in the mail text are encoded as '+', which Uri.UnescapeDataString leaves alone,
		// so they are turned back into spaces first.
		string text = Uri.UnescapeDataString(url.Replace('+', ' '));
		Assert.Contains("?subject=雷电3D_反馈&body=", text);
		Assert.Contains("设备名：" + SystemInfo.deviceModel, text);
		Assert.Contains("系统信息：" + SystemInfo.operatingSystem, text);
		Assert.EndsWith("软件版本：1.0.0", text);

		// A second tap sends the same mail.
		email.gameObject.SendMessage("OnClick");
		// A second tap rebuilds exactly the same URL.
		Assert.Equal(url, EngineHost.OpenedURL);
	}

	[Fact]
	public void RatePrompt_GivesItsGiftOnce()
	{
		MainUIControl menu = null;
		RegisterMenuScenes(() =>
		{
			Phone();
			menu = BuildMenu();
		});
		EngineHost.LoadFirstScene();
		EngineHost.Step();

		menu.Evaluate();
		Assert.True(menu.ItemWindow.activeSelf);
		// GetItem credits 1888 crystals, and the next frame shows them in the label.
		menu.GetItem();
		EngineHost.Step();
		Assert.Equal(1888, Gold);
		Assert.Equal("1888", menu.Label_Gold_Count.text);

		menu.ItemWindow.SetActive(false);
		// With the gift already taken, Evaluate neither reopens the item window nor credits again.
		menu.Evaluate();
		Assert.False(menu.ItemWindow.activeSelf);
		Assert.Equal(1888, Gold);
	}

	[Fact]
	public void ResultButtons_NextLevelWraps_ReplayReloads_StrengthenGoesToTheHangarTab()
	{
		DataManager.InitData();
		// Level 9 is the last Normal level. NextLevel wraps it to 0 and sets LastLevelNum to 4,
		// the level's index within its difficulty (9 − 5).
		DataConfigs.CurrentLevelNum = 9;
		LevelScene last = LevelScene.Register("Level_05_Normal");
		// An empty menu scene is enough here, because these steps only need MainUI to load.
		RegisterMenuScenes(() => Go("Menu"));
		LevelScene third = LevelScene.Register("Level_03_Normal");
		EngineHost.LoadFirstScene();
		last.Enter();

		// Next level after the last: level 1 with the gun power carried over. The rating prompt
		// shows, but it does not hold the load.
		last.PlayerFire.setBulletPower(1);
		last.UI.NextLevel();
		Assert.Equal(0, DataConfigs.CurrentLevelNum);
		Assert.Equal(4, DataConfigs.LastLevelNum);
		Assert.Equal(1, DataConfigs.CurrentFirePower);
		Assert.Equal("Level_01_Easy", Global.loadLevelName);
		Assert.True(last.UI.EvaluateUI.activeSelf);
		// A time is saved under this key whenever the rating prompt shows.
		Assert.False(string.IsNullOrEmpty(DataManager.GetString("key_lastShowEvaluateUITime")));
		Loaded("LoadingScence");

		// Replay: the same level again from gun power 0.
		DataConfigs.CurrentLevelNum = 7;
		Application.LoadLevel("Level_03_Normal");
		Loaded("Level_03_Normal");
		third.Enter();
		third.PlayerFire.setBulletPower(1);
		third.UI.PlayAgain();
		Assert.Equal("Level_03_Normal", Global.loadLevelName);
		Assert.Equal(0, DataConfigs.CurrentFirePower);
		Loaded("LoadingScence");

		// Back to strengthen: the menu reloads on the hangar tab, the map on this level.
		Application.LoadLevel("Level_03_Normal");
		Loaded("Level_03_Normal");
		third.Enter();
		// A bought revive is set here so its reset to 0 by BackToStrengthen can be seen.
		DataConfigs.BuyReviveNum = 1;
		third.UI.BackToStrengthen();
		// MainUIID 2 opens the menu on the hangar tab, where the first test's 3 opened the store.
		// LastLevelNum 2 (7 − 5) centres the map on this level.
		Assert.Equal(2, DataConfigs.MainUIID);
		Assert.Equal(2, DataConfigs.LastLevelNum);
		Assert.Equal(0, DataConfigs.BuyReviveNum);
		Loaded("MainUI");
	}
}
