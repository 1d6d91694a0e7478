/*
 * Boots the game on a fresh PhoneActivity, builds the menu parts it needs by hand, presses their
 * buttons, then checks what the save holds through DataManager, PlayerData, LevelManager and
 * LevelScoreManager and what labels and windows show. Boot comes first in each test, since it
 * installs the phone as EngineHost.AndroidActivity and starts FirstScenceUI, which sets up or
 * checks the save. Between some actions and their checks the engine is stepped a frame or run a
 * second, so that the behaviours' per-frame code has run. Most tests end with NoExceptions, so an
 * exception logged by any behaviour fails them even when every assertion holds.
 */
using System;
using Device;
using UnityEngine;
using Xunit;
using static MenuScene;

// The save and what the menu keeps in it (first run, login days, gifts, hangar, wingmen, store,
// settings, best scores), through the game's own classes.
public class DataTests : GameTest
{
	#region scene building
	/// <summary>
	/// Returns the phone so a test can change its settings and boot again with a new FirstScenceUI.
	/// </summary>
	static PhoneActivity Boot()
	{
		PhoneActivity phone = new PhoneActivity();
		EngineHost.AndroidActivity = phone;
		new GameObject("Start").AddComponent<FirstScenceUI>();
		return phone;
	}

	// A behaviour's exception is logged by the engine, as Unity does; none may happen here.
	static void NoExceptions()
	{
		// Called last in a test, so it covers every frame that test ran.
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception"));
	}

	#endregion

	[Fact]
	public void Boot_SetsUpANewSaveAndWipesOneFromAnotherDevice()
	{
		MainUIControl.FirstIn = false;
		PhoneActivity phone = Boot();
		// A first boot marks the save as run, sets FirstIn, equips and permanently owns ZHIDAN,
		// leaves other planes at -1, opens level 1 and stores this phone's device identifier.
		Assert.Equal(1, DataManager.GetSavedInt("Key_First_RUN"));
		Assert.True(MainUIControl.FirstIn);
		Assert.Equal(PlayerData.PlaneType.ZHIDAN, PlayerData.GetCurrentPlayerPlane());
		Assert.True(DataManager.GetInstance().GetPerpetualItemState("Key_Plane_ZHIDAN"));
		Assert.Equal(-1, DataManager.GetSavedInt("Key_Plane_WANJIGUANG"));
		Assert.Equal(1, LevelManager.GetInstance().CurrentHighestLevelOfPassed);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, DataManager.GetDeviceUniqueIdentifier());

		// Same phone, sound off in its settings: the save stays, the sound follows the phone.
		Gold = 500;
		// The second boot on the same phone keeps the 500 gold and does not count as a first run,
		// but copies the phone's MusicOn false into both the sound and the music switch.
		MainUIControl.FirstIn = false;
		phone.MusicOn = false;
		new GameObject("Start").AddComponent<FirstScenceUI>();
		Assert.Equal(500, Gold);
		Assert.False(MainUIControl.FirstIn);
		Assert.False(DataManager.SoundState);
		Assert.False(DataManager.MusicState);

		// A save made on another phone is reset.
		DataManager.SaveValue("Key_Plane_SANDAN", 1);
		// Changing the stored identifier makes the next boot wipe the save: gold goes to 0, SANDAN
		// back to -1, and the identifier is rewritten to this phone's.
		DataManager.SaveValue("Key_DeviceUniqueIdentifier", "another-phone");
		new GameObject("Start").AddComponent<FirstScenceUI>();
		Assert.Equal(0, Gold);
		Assert.Equal(-1, DataManager.GetSavedInt("Key_Plane_SANDAN"));
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, DataManager.GetDeviceUniqueIdentifier());
		NoExceptions();
	}

	[Fact]
	public void LoginDays_CountConsecutiveDays()
	{
		// A last login yesterday with 3 days saved turns into 4 after one frame and stamps today's
		// date.
		DataManager.LastLoginTime = DateTime.Now.AddDays(-1).ToString();
		DataManager.SaveValue("Key_SeriesLoginDays", 3);
		Boot();
		EngineHost.Step();
		Assert.Equal(4, DataManager.GetSavedInt("Key_SeriesLoginDays"));
		Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(DataManager.LastLoginTime).Date);

		// A second boot on the same day leaves 4, and a gap of three days resets the count to 1.
		Boot();
		EngineHost.Step();
		Assert.Equal(4, DataManager.GetSavedInt("Key_SeriesLoginDays"));

		DataManager.LastLoginTime = DateTime.Now.AddDays(-3).ToString();
		Boot();
		EngineHost.Step();
		Assert.Equal(1, DataManager.GetSavedInt("Key_SeriesLoginDays"));
		NoExceptions();
	}

	[Fact]
	public void WelcomeGift_OnceOnANewSave()
	{
		Boot();
		MainUIControl menu = StartMenu();
		// A new save shows the first window; FirstInGame grants 888 gold, shown at once on the
		// label, plus 2 bombs, 2 shields and 2 potions.
		Assert.True(menu.FirstWindow.activeSelf);

		menu.FirstInGame();
		Assert.Equal(888, Gold);
		Assert.Equal("888", menu.Label_Gold_Count.text);
		Assert.Equal(2, DataManager.BoomCount);
		Assert.Equal(2, DataManager.Shield);
		Assert.Equal(2, DataManager.HealthPots);

		// A fresh menu no longer shows the window, so the gift is given once.
		Assert.False(StartMenu().FirstWindow.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void Hangar_ChooseEquipAndStrengthenPlanes()
	{
		Boot();
		HangarControl hangar = BuildHangar();
		Assert.Equal(DataConfigs.PlaneName[0], hangar.ViewUI.PlaneName.text);
		Assert.True(hangar.ButtonEquiedPlane.gameObject.activeSelf);
		// No gold: the strengthen button gives way to the gold window with the upgrade pending.
		Assert.False(hangar.StrengthenButton.activeSelf);
		Assert.Equal(SendBuyFunction.Type.StrengthenPlane, hangar.NoStrenthenButton.GetComponent<SendBuyFunction>().RegistType);

		// Plane 2 is locked and sold; once unlocked it is equipped.
		hangar.NextPlane();
		Assert.True(hangar.BuyPlaneButton.activeSelf);
		Assert.Equal(DataConfigs.PlaneMoneyCost[1], hangar.PlaneCostLabel.text);
		// Buying plane 2 equips SANDAN and hides its buy button; going back shows the equip button
		// for ZHIDAN, and equipping it makes ZHIDAN current again.
		hangar.BuyPlane();
		Assert.Equal(PlayerData.PlaneType.SANDAN, PlayerData.GetCurrentPlayerPlane());
		Assert.False(hangar.BuyPlaneButton.activeSelf);

		hangar.PreviousPlane();
		Assert.True(hangar.ButtonEquiePlane.activeSelf);
		hangar.EquidPlane();
		Assert.Equal(PlayerData.PlaneType.ZHIDAN, PlayerData.GetCurrentPlayerPlane());
		Assert.True(hangar.ButtonEquiedPlane.gameObject.activeSelf);

		// Plane 1 jumps to level 3, then 4, the top; each step takes its price.
		Gold = 10000;
		hangar.UpdateStrengthenButton();
		Assert.True(hangar.StrengthenButton.activeSelf);
		// From 10000 gold the first upgrade charges StrengthenCostGold[0, 0] and lands on level 3.
		HangarControl.Instance().Strenthen();
		Assert.Equal(3, PlayerData.GetCurrentPlayerLevel());
		Assert.Equal(10000 - DataConfigs.StrengthenCostGold[0, 0], Gold);
		Assert.True(hangar.ViewControl.zhixiandanliaoji.activeSelf);
		// Of the next two calls only one is charged, [0, 3], to reach level 4; at the top the next
		// call costs nothing and the max button shows.
		hangar.Strenthen();
		hangar.Strenthen();
		Assert.Equal(4, PlayerData.GetCurrentPlayerLevel());
		Assert.Equal(10000 - DataConfigs.StrengthenCostGold[0, 0] - DataConfigs.StrengthenCostGold[0, 3], Gold);
		Assert.True(hangar.MaxStrengthenButton.activeSelf);
		EngineHost.Step();
		// After one frame the level control holds 4 for plane 0 and the level sprite reads lv3.
		Assert.Equal(4, PlaneLevelControl.Instance().Levels[0]);
		Assert.Equal("lv3", hangar.PlaneLevel.spriteName);
		NoExceptions();
	}

	[Fact]
	public void Hangar_StrengthenShownThenGoldSpentElsewhere_RaisesNothing()
	{
		Boot();
		HangarControl hangar = BuildHangar();
		Gold = 1500;
		hangar.UpdateStrengthenButton();
		Assert.True(hangar.StrengthenButton.activeSelf);
		// A wingman bought in the same tab leaves 300, less than the 1000 the upgrade costs.
		UIButtonPayEvent wingman = Build<UIButtonPayEvent>("BuyWingman", b =>
		{
			b.m_Type = MoneyType.Gold;
			b.m_PayCount = 1200;
			b.ShowConfirmWindow = false;
		});
		// A second passes before the click, as in the store tests; the 1200 payment goes through
		// without a confirm window.
		EngineHost.Run(1f);
		wingman.gameObject.SendMessage("OnClick");
		hangar.Strenthen();
		// Level stays 0 and gold stays 300, so the button shown earlier did not let the upgrade
		// through on gold already spent.
		Assert.Equal(0, PlayerData.GetCurrentPlayerLevel());
		Assert.Equal(300, Gold);
	}

	[Fact]
	public void Wingman_BuyEquipAndLevelUp()
	{
		Boot();
		const string key = "Key_Liaoji_ZhuiZongDaoDanLiaoJi";
		UIImageButton equip = Add<UIImageButton>("Equip");
		Add<UILabel>("EquipLabel").transform.parent = equip.transform;
		// The row is built for an unbought LiaojiItem; after one frame its buy button shows and
		// its equip button is hidden.
		LiaojiItem item = Build<LiaojiItem>("Row", l =>
		{
			l.m_Key = key;
			l.m_Type = PlayerData.LiaojiType.ZHUIZONGDAODAN;
			l.m_BuyItemButton = Add<UIImageButton>("Buy");
			l.m_EquipButton = equip;
		});
		EngineHost.Step();
		Assert.True(item.m_BuyItemButton.gameObject.activeSelf);
		Assert.False(equip.gameObject.activeSelf);

		item.BuyItem();
		EngineHost.Step();
		// Buying shows the equip label; equipping makes ZHUIZONGDAODAN current, changes the label
		// and disables the button.
		Assert.Equal("装备", equip.GetComponentInChildren<UILabel>().text);
		item.EquidItem();
		EngineHost.Step();
		Assert.Equal(PlayerData.LiaojiType.ZHUIZONGDAODAN, PlayerData.GetCurrentLiaojiType());
		Assert.Equal("已装备", equip.GetComponentInChildren<UILabel>().text);
		Assert.False(equip.isEnabled);

		GameObject list = Go("Liaojis");
		// Each toggle row goes under Liaojis with a collider, a UIToggle and a level label, all
		// set up as it is built.
		Func<string, LiaoJIToggleInfo> toggle = k => Build<LiaoJIToggleInfo>(k, t =>
		{
			t.transform.parent = list.transform;
			t.gameObject.AddComponent<BoxCollider>();
			t.gameObject.AddComponent<UIToggle>();
			t.m_KeyLiaoji = k;
			t.m_LabelLevel = Add<UILabel>("Level");
		});
		LiaoJIToggleInfo bought = toggle(key);
		LiaoJIToggleInfo locked = toggle("Key_Liaoji_ZhiXianJiGuangLiaoJI");
		// The bought, current row starts checked at level 1; the locked row has its collider off
		// and its level label hidden.
		Assert.True(bought.GetComponent<UIToggle>().value);
		Assert.Equal("1", bought.m_LabelLevel.text);
		Assert.False(locked.GetComponent<Collider>().enabled);
		Assert.False(locked.m_LabelLevel.gameObject.activeSelf);

		// Two calls on the locked row raise the current LiaojiItem's level to 2, shown on the
		// bought row, while the locked one stays at -1.
		locked.UpdateCurrentLiaoji();
		locked.UpdateCurrentLiaoji();
		Assert.Equal(2, PlayerData.GetCurrentLiaojiPowerLevel());
		Assert.Equal("2", bought.m_LabelLevel.text);
		Assert.Equal(-1, PlayerData.GetLiaojiLevel("Key_Liaoji_ZhiXianJiGuangLiaoJI"));
		NoExceptions();
	}

	[Fact]
	public void Store_BuyAfterConfirmAndRefuseWhenShort()
	{
		Boot();
		MainUIControl menu = StartMenu();
		Gold = 3000;
		UIButtonPayEvent pay = Build<UIButtonPayEvent>("BuyBomb", b =>
		{
			b.m_Type = MoneyType.Gold;
			b.m_PayCount = 2000;
		});
		StoreDisposableItem row = Build<StoreDisposableItem>("BombRow", s =>
		{
			s.m_KeyForItem = "Key_Boom_Count";
			s.m_LabelCount = Add<UILabel>("Count");
			s.m_StringBack = "x";
		});
		EventDelegate.Add(pay.onClick, row.BuyItem);

		EngineHost.Run(1f);
		// With the confirm window on, a click takes no gold until ConfirmBuyItem, after which 3000
		// - 2000 = 1000 remains, the label shows it and the row reads x1.
		pay.gameObject.SendMessage("OnClick");
		Assert.True(menu.Confirm_Window.activeSelf);
		Assert.Equal(3000, Gold);
		menu.ConfirmBuyItem();
		EngineHost.Step();
		Assert.Equal(1000, Gold);
		Assert.Equal("1000", menu.Label_Gold_Count.text);
		Assert.Equal(1, DataManager.BoomCount);
		Assert.Equal("x1", row.m_LabelCount.text);

		EngineHost.Run(1f);
		// The second click meets 1000 < 2000, so the short-of-gold window opens and neither gold
		// nor bombs change; CostGold also refuses and leaves 1000.
		pay.gameObject.SendMessage("OnClick");
		Assert.True(menu.NotEnough_Gold_Window.activeSelf);
		Assert.Equal(1000, Gold);
		Assert.Equal(1, DataManager.BoomCount);
		Assert.False(DataManager.GetInstance().CostGold(2000));
		Assert.Equal(1000, Gold);
		NoExceptions();
	}

	[Fact]
	public void Settings_SwitchesApplyAndClearDataRestoresDefaults()
	{
		Boot();
		MainUIControl menu = StartMenu();
		// The music source is found by the sounds tag and must be playing, with NGUI's sound
		// volume at 1, on a fresh save.
		AudioSource music = GameObject.FindGameObjectWithTag("sounds").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal(1f, NGUITools.soundVolume);
		Setting setting = Build<Setting>("Setting", s =>
		{
			s.SoundOnButton = Go("SoundOn");
			s.SoundOffButton = Go("SoundOff");
			s.MusicOnButton = Go("MusicOn");
			s.MusicOffButton = Go("MusicOff");
			s.LeftObjects = new GameObject[] { Go("Left") };
			s.RightObjects = new GameObject[] { Go("Right") };
		});
		Assert.True(setting.SoundOnButton.activeSelf);
		Assert.False(setting.RightObjects[0].activeSelf);

		setting.SoundOff();
		setting.MusicOff();
		// Turning sound and music off and swapping sides sets volume 0, stops the music, saves
		// LeftButtonIsRight and shows the right-hand objects.
		setting.TrunSide();
		Assert.Equal(0f, NGUITools.soundVolume);
		Assert.False(music.isPlaying);
		Assert.True(DataManager.LeftButtonIsRight);
		Assert.True(setting.RightObjects[0].activeSelf);
		// The saved switches hold when the menu applies them again.
		menu.ReloadSetting();
		Assert.Equal(0f, NGUITools.soundVolume);
		Assert.False(music.isPlaying);
		// Switching the setting object off and on makes it read the saved switches again, so the
		// off buttons show.
		setting.gameObject.SetActive(false);
		setting.gameObject.SetActive(true);
		Assert.True(setting.SoundOffButton.activeSelf);
		Assert.True(setting.MusicOffButton.activeSelf);

		Gold = 500;
		// Clearing the save and reloading brings back 0 gold, left-side buttons, volume 1 and the
		// music.
		setting.ClearSaveData();
		menu.ReloadSetting();
		Assert.Equal(0, Gold);
		Assert.False(DataManager.LeftButtonIsRight);
		Assert.Equal(1f, NGUITools.soundVolume);
		Assert.True(music.isPlaying);
		NoExceptions();
	}

	[Fact]
	public void BestScores_KeptPerLevelAndDifficulty()
	{
		Boot();
		LevelScoreManager scores = LevelScoreManager.GetInstance();
		scores.InitScore();
		scores.RecordScore(2, 1500, DifficultyType.Easy);
		// The lower 900 does not replace 1500 for level 2 on Easy.
		scores.RecordScore(2, 900, DifficultyType.Easy);
		scores.RecordScore(2, 2500, DifficultyType.Normal);
		scores.RecordScore(3, 700, DifficultyType.Easy);
		Assert.Equal(1500, scores.GetRecoredScore(2, DifficultyType.Easy));
		Assert.Equal(2500, scores.GetRecoredScore(2, DifficultyType.Normal));
		// The expected 3200 is level 2's higher Normal score plus level 3's 700, not the sum of
		// all three records.
		Assert.Equal(2500 + 700, scores.GetTotalScore());

		// InitScore clears only the total; the best per level and difficulty is cleared by
		// DataManager.InitData.
		scores.InitScore();
		Assert.Equal(0, scores.GetTotalScore());
		Assert.Equal(1500, scores.GetRecoredScore(2, DifficultyType.Easy));
		DataManager.InitData();
		Assert.Equal(0, scores.GetRecoredScore(2, DifficultyType.Easy));
		NoExceptions();
	}
}
