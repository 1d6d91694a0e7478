/*
 * Tests in-level flows, including tutorial bombs, paid and free item purchases, the gold window
 * and how it returns to the interrupted window, revive, the magnet trial and analytics events.
 * Every scene is loaded through Enter, which first attaches the window controls and super-fire
 * guide parts and then applies a test's own setup before entering play. Crystals are read and
 * written through the Gold property on the DataManager singleton. The pending-purchase singleton
 * is reset in tests that leave a purchase waiting.
 */
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

// In a level: the tutorial, in-battle purchases, super-fire, the gold window, the
// magnet trial and analytics, through a level scene with the windows' own controls added.
public class LevelTests : GameTest
{
	#region scene building
	// The level's buy, help and gold windows with their controls, and the guide parts of the
	// free super-fire on the item bar template.
	static void Windows(LevelScene s)
	{
		// Adds the current-gold display inactive, because the windows show it themselves when they
		// open.
		GameUIControl ui = s.UI;
		GameObject gold = LevelScene.Part("CurrentGold", ui.gameObject);
		gold.SetActive(false);
		CurrentGoldUIControl current = gold.AddComponent<CurrentGoldUIControl>();
		current.money = LevelScene.Part<UILabel>("Money", gold);
		current.tween = gold.AddComponent<TweenPosition>();

		ui.BuyBoomUI.AddComponent<BuyBoomUIControl>().CurrentGoldUI = gold;
		BuyStrorageBulletUIControl buy = ui.BuyStorageBulletUI.AddComponent<BuyStrorageBulletUIControl>();
		buy.CurrentGoldUI = gold;
		buy.money = LevelScene.Part<UILabel>("Price", ui.BuyStorageBulletUI);
		buy.gold = LevelScene.Part<UISprite>("GoldIcon", ui.BuyStorageBulletUI);
		buy.SureButtonBackground = LevelScene.Part<UISprite>("Sure", ui.BuyStorageBulletUI);
		ui.HelpUI.AddComponent<HelpUIControl>();
		ui.BuyGoldWindow.AddComponent<GoldWindow>().label = LevelScene.Part<UILabel>("Gold", ui.BuyGoldWindow);
		// Adds the part of the gold window that completes a pending purchase once enough crystals
		// are present.
		LevelScene.Part<CallBuyEventFunction>("Pending", ui.BuyGoldWindow);

		LeftButtonControl bar = ui.Leftbuttons.GetComponent<LeftButtonControl>();
		// The mask and the super-fire tip come from the prefab root. The free try clones the mask
		// under the item bar.
		bar.GameUIMask = LevelScene.Part<UISprite>("Mask", s.Prefabs).gameObject;
		SuperFireTipControl tip = LevelScene.Part<SuperFireTipControl>("SuperFireTip", s.Prefabs);
		tip.tip = LevelScene.Part("Tip", tip.gameObject);
		tip.tip.AddComponent<SuperFireGuiTipControl>();
		tip.Arrow = LevelScene.Part<TweenPosition>("Arrow", tip.gameObject);
		bar.SuperFireTip = tip.gameObject;
		bar.superfiretween = bar.StorageBulletButton.gameObject.AddComponent<TweenScale>();
	}

	static LevelScene Enter(System.Action<LevelScene> setup = null, string level = "Level_01_Easy")
	{
		LevelScene s = LevelScene.Load(level, scene =>
		{
			// Windows runs before the test's own setup, so a setup can replace anything it added.
			Windows(scene);
			if (setup != null)
				setup(scene);
		});
		s.Enter();
		return s;
	}

	static int Gold { get { return DataManager.GetInstance().Value_Gold_Count; } set { DataManager.GetInstance().Value_Gold_Count = value; } }

	// Whether the phone got the koodata event (cName, cParams, cParams2).
	static bool Logged(LevelScene s, string name, string param, string param2)
	{
		// Parses each logged event as JSON. GetProperty throws if an event lacks any of the three
		// keys.
		return s.Phone.Events.Select(e => JsonDocument.Parse(e).RootElement).Any(j =>
			j.GetProperty("cName").GetString() == name && j.GetProperty("cParams").GetString() == param
			&& j.GetProperty("cParams2").GetString() == param2);
	}
	#endregion

	[Fact]
	public void Tutorial_KeepsBombsAndTheFirstGameHelpPausesUntilClosed()
	{
		LevelScene s = Enter(level: "Level_Study");
		// In the tutorial level the bomb is counted as used but not taken from stock.
		DataManager.BoomCount = 1;
		s.ItemBar.LauncherBomp();
		Assert.Equal(1, DataManager.BoomCount);
		Assert.Equal(1, DataConfigs.UsetBoomCount);

		DataManager.IsFirstGame = true;
		// Showing help on a first game pauses time. Input stays locked even after 0.5 s, because a
		// time scale of 0 keeps the game paused.
		s.System.ShowHelpWindow();
		Assert.True(s.UI.HelpUI.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		EngineHost.Run(0.5f);
		Assert.False(s.Player.GetComponent<InputControl>().canMove);

		s.UI.HelpUI.GetComponent<HelpUIControl>().CloseHelpUI();
		Assert.False(s.UI.HelpUI.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(s.Player.GetComponent<InputControl>().canMove);
		Assert.False(DataManager.IsFirstGame);
	}

	[Fact]
	public void BuyBombs_ChargesForThreeAndWhenShortOpensTheGoldWindowWithThePurchasePending()
	{
		LevelScene s = Enter();
		int price = JewelCostTab.GetInstance().Boom_3;
		DataManager.BoomCount = 0;
		// With price + 50 crystals, buying three bombs leaves exactly 50.
		Gold = price + 50;
		s.ItemBar.LauncherBomp();
		Assert.True(s.UI.BuyBoomUI.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		UILabel current = s.UI.GetComponentInChildren<CurrentGoldUIControl>().money;
		Assert.Equal((price + 50).ToString(), current.text);

		s.UI.BuyBoom();
		Assert.Equal(50, Gold);
		Assert.Equal(3, DataManager.BoomCount);
		Assert.Equal(1, DataConfigs.BuytBoomCount);
		Assert.False(s.UI.BuyBoomUI.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// The bomb count label is drawn in bold markup.
		Assert.Equal("[b]3[/b]", s.ItemBar.BoomCountLabel.text);
		Assert.True(Logged(s, "consumebaoshi", price.ToString(), "boom"));

		// "Buy and use" with 50 crystals: nothing is charged, the gold window opens instead.
		BuyEventHandler.GetInstance().Reset();
		s.UI.BuyBoomUI.SetActive(true);
		// 50 is below the price, so this closes the buy window and opens the gold window.
		// CurrentWindow remembers the buy window to return to, and the purchase waits in
		// BuyEventHandler.
		s.UI.BuyBoomAddUse();
		Assert.Equal(50, Gold);
		Assert.Equal(3, DataManager.BoomCount);
		Assert.False(s.UI.BuyBoomUI.activeSelf);
		Assert.True(s.UI.BuyGoldWindow.activeSelf);
		Assert.Same(s.UI.BuyBoomUI, GoldWindow.CurrentWindow);
		Assert.False(BuyEventHandler.GetInstance().isNull());
		BuyEventHandler.GetInstance().Reset(); // the singleton outlives the scene
	}

	[Fact]
	public void BuyBombs_ShortOfCrystals_TheGameStaysPausedUnderTheGoldWindow()
	{
		LevelScene s = Enter();
		DataManager.BoomCount = 0;
		Gold = 0;
		s.ItemBar.LauncherBomp();
		s.UI.BuyBoom();
		Assert.True(s.UI.BuyGoldWindow.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// While the gold window is open, the bomb button is disabled and time stays paused.
		Assert.False(s.ItemBar.BoomButton.isEnabled);
	}

	[Fact]
	public void BuyAndUseBomb_CompletedAfterTopUp_FiresOne()
	{
		LevelScene s = Enter();
		DataManager.BoomCount = 0;
		Gold = 0;
		s.ItemBar.LauncherBomp();
		s.UI.BuyBoomAddUse();
		// Topping up to exactly the price lets the waiting purchase finish within a second. Three
		// bombs are bought and one is fired, which leaves 2 and no crystals.
		Gold = JewelCostTab.GetInstance().Boom_3;
		EngineHost.Run(1f);
		Assert.False(s.UI.BuyGoldWindow.activeSelf);
		Assert.Equal(0, Gold);
		Assert.Equal(2, DataManager.BoomCount);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SuperFire_StoredShotRunsItsTimeThenRestores_AndBuyingShortOpensTheGoldWindow()
	{
		LevelScene s = Enter();
		PlayerFireControl fire = s.PlayerFire;
		// Stores super-fire type 2. Gold is one short of the price, so a buy later must fail.
		fire.m_StorageBulletType = 2;
		Gold = JewelCostTab.GetInstance().SuperFire - 1;
		s.ItemBar.UseStorageBullet();
		Assert.True(fire.IsUsingStorageBullet);
		Assert.Equal(2, fire.getBulletType());
		Assert.Equal(1, fire.getBulletPower());
		// Using the stored shot clears the stored type to -1.
		Assert.Equal(-1, fire.m_StorageBulletType);
		Assert.True(s.ItemBar.storageBulletManager.m_Sprite.gameObject.activeSelf);

		// The shot lasts between 9.5 and 10.5 s. After that, bullet type and power go back to 0
		// and the icon hides.
		EngineHost.Run(9.5f);
		Assert.True(fire.IsUsingStorageBullet);
		EngineHost.Run(1f);
		Assert.False(fire.IsUsingStorageBullet);
		Assert.Equal(0, fire.getBulletType());
		Assert.Equal(0, fire.getBulletPower());
		Assert.False(s.ItemBar.storageBulletManager.m_Sprite.gameObject.activeSelf);

		// None stored: the button opens the buy window at its price; too few crystals → gold window.
		BuyEventHandler.GetInstance().Reset();
		// Nothing is stored now, so the button opens the buy window and shows the price.
		s.ItemBar.UseStorageBullet();
		Assert.True(s.UI.BuyStorageBulletUI.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(JewelCostTab.GetInstance().SuperFire.ToString(), s.UI.BuyStorageBulletUI.GetComponent<BuyStrorageBulletUIControl>().money.text);
		s.UI.BuyStorageBulletAddUse();
		Assert.False(s.UI.BuyStorageBulletUI.activeSelf);
		Assert.True(s.UI.BuyGoldWindow.activeSelf);
		Assert.False(fire.IsUsingStorageBullet);
		Assert.Equal(JewelCostTab.GetInstance().SuperFire - 1, Gold);
		Assert.False(BuyEventHandler.GetInstance().isNull());
		BuyEventHandler.GetInstance().Reset(); // the singleton outlives the scene
	}

	[Fact]
	public void SuperFire_FreeFirstTry_GrantsAShotWithoutCharge()
	{
		LevelScene s = Enter();
		PlayerFireControl fire = s.PlayerFire;
		fire.m_StorageBulletType = 1;
		Gold = 0;
		GameObject mask = s.ItemBar.GameUIMask;
		GameObject warning = s.UI.HealthWarnnning.gameObject;
		warning.SetActive(true);
		// The free try hides the health warning, pauses, takes the stored type and clones the mask
		// under the item bar.
		s.ItemBar.SuperfireGui();
		Assert.False(warning.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(s.ItemBar.TrySuperFire);
		Assert.Equal(-1, fire.m_StorageBulletType);
		GameObject clone = s.ItemBar.GameUIMask;
		Assert.NotSame(mask, clone);
		Assert.Same(s.ItemBar.transform, clone.transform.parent);

		s.ItemBar.UseStorageBullet();
		BuyStrorageBulletUIControl buy = s.UI.BuyStorageBulletUI.GetComponent<BuyStrorageBulletUIControl>();
		Assert.True(s.UI.BuyStorageBulletUI.activeSelf);
		// The price label shows the free-of-charge text, and the gold icon is hidden.
		Assert.Equal("免费", buy.money.text);
		Assert.False(buy.gold.gameObject.activeSelf);
		Assert.False(fire.IsUsingStorageBullet);
		Assert.True(warning.activeSelf);

		// Firing the free shot charges nothing and records no payment. The cloned mask is gone
		// after the next step.
		s.UI.BuyStorageBulletAddUse();
		Assert.False(s.UI.BuyStorageBulletUI.activeSelf);
		Assert.True(fire.IsUsingStorageBullet);
		Assert.False(s.ItemBar.TrySuperFire);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Gold);
		Assert.Empty(s.Phone.Payments);
		EngineHost.Step();
		Assert.True(clone == null);
	}

	[Fact]
	public void GoldWindow_PausesAndOnCloseResumesAndBringsBackTheInterruptedWindow()
	{
		LevelScene s = Enter();
		Gold = 123;
		s.ItemBar.UseShieldButton();
		GoToGoldWindow toGoldWindow = LevelScene.Part<GoToGoldWindow>("GetCrystals", s.UI.BuyShieldUI);
		toGoldWindow.CurruntWindow = s.UI.BuyShieldUI;
		// Simulates a click on the shield window's get-crystals button, which hides that window
		// and opens the gold window.
		toGoldWindow.gameObject.SendMessage("OnClick");
		GoldWindow window = s.UI.BuyGoldWindow.GetComponent<GoldWindow>();
		Assert.False(s.UI.BuyShieldUI.activeSelf);
		Assert.True(s.UI.BuyGoldWindow.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(s.ItemBar.BoomButton.isEnabled);
		EngineHost.Step();
		// The gold label is filled in on the next step.
		Assert.Equal("123", window.label.text);

		window.ShowWindow();
		Assert.False(s.ItemBar.gameObject.activeSelf);
		// Closing resumes time, re-enables the item bar and its buttons, and brings back the
		// shield window. It also empties the list of objects it hid.
		window.CloseWindow();
		Assert.False(s.UI.BuyGoldWindow.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(s.ItemBar.gameObject.activeSelf);
		Assert.True(s.ItemBar.BoomButton.isEnabled);
		Assert.True(s.UI.BuyShieldUI.activeSelf);
		Assert.Empty(window.HideGameobjects);
	}

	[Fact]
	public void Revive_WithCrystalsAfterTopUp_CostsTheLevelPriceAndPlayGoesOn()
	{
		LevelScene s = Enter();
		// With no lives left and zero health, the check kills the player and shows the revive
		// window.
		DataConfigs.LifeNum = 0;
		s.PlayerControl.HealthPoint = 0;
		s.PlayerControl.CheckHealthPoint();
		GameObject button = LevelScene.Part("ReviveWithCrystals", s.UI.ReviveUI);
		button.AddComponent<GoToGoldWindow>().CurruntWindow = s.UI.ReviveUI;
		button.AddComponent<SendBuyFunction>().RegistType = SendBuyFunction.Type.Revive;
		Gold = 0;
		// With no crystals, the revive button opens the gold window. A top-up to 5000 then lets
		// the revive finish within a second, costing the normal revive price.
		button.SendMessage("OnClick");
		Assert.True(s.UI.BuyGoldWindow.activeSelf);
		Gold = 5000;
		EngineHost.Run(1f);
		Assert.False(s.PlayerControl.IsDie);
		Assert.Equal(5000 - JewelCostTab.GetInstance().Revive_Normal, Gold);
		Assert.False(s.UI.ReviveUI.activeSelf);
		Assert.False(s.UI.BuyGoldWindow.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MagnetTrial_OffersAt200_SureAttractsCoins_AndTheFirstResultEndsTheTrial()
	{
		LevelScene s = Enter(scene =>
		{
			DataManager.TryoutedCiTie = false;
			scene.SceneCameraPrefab.GetComponent<CameraControl>().OrgionSpeed = 5f; // 150 units at 30 s
			scene.AddScoreItems();
		});
		// Steps until the magnet offer appears, up to 1800 steps. At OrgionSpeed 5 that is about
		// 40 s to reach distance 200.
		for (int i = 0; i < 1800 && !s.UI.CitieTipUI.activeSelf; i++)
			EngineHost.Step();
		Assert.True(s.UI.CitieTipUI.activeSelf);
		Assert.InRange(s.System.Distance, 200f, 201f);
		Assert.Equal(0f, Time.timeScale);

		s.UI.SureCiTie();
		Assert.True(GameUIControl.FirstCitie);
		Assert.True(s.PlayerControl.CiTie.activeSelf);
		Assert.False(s.UI.CitieTipUI.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// A coin dropped 15 units ahead should be drawn in within 2 s. The level gold then equals
		// one coin's value.
		s.Drop(s.Coin, s.Player.transform.position + new Vector3(0f, 0f, 15f));
		EngineHost.Run(2f);
		Assert.Equal(SystemControl.Gold_1_Num, s.Gold);

		// The first result screen marks the magnet trial as used.
		s.UI.ShowScoreUI();
		Assert.True(s.UI.ScoreUI.activeSelf);
		Assert.True(DataManager.TryoutedCiTie);
	}

	[Fact]
	public void MagnetTrial_Declined_ResumesWithTheItemBarUnlocked()
	{
		LevelScene s = Enter(scene =>
		{
			DataManager.TryoutedCiTie = false;
			scene.SceneCameraPrefab.GetComponent<CameraControl>().OrgionSpeed = 5f;
			scene.UI.CitieTipUI.AddComponent<CitieTipControl>();
		});
		for (int i = 0; i < 1800 && !s.UI.CitieTipUI.activeSelf; i++)
			EngineHost.Step();
		Assert.False(s.ItemBar.BoomButton.isEnabled);

		// Declining resumes play. Within 5 s the pause, bomb and super-fire buttons are enabled
		// again.
		s.UI.CitieTipUI.GetComponent<CitieTipControl>().Close();
		EngineHost.Run(5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(s.UI.PauseButton.isEnabled);
		Assert.True(s.ItemBar.BoomButton.isEnabled);
		Assert.True(s.ItemBar.StorageBulletButton.isEnabled);
	}

	[Fact]
	public void Analytics_LevelStartLogsMissionBegin_AndBackgroundingLogsTheSessionAndPauses()
	{
		DataConfigs.CurrentLevelNum = 0;
		// Both fields are set before Enter so the level-start event and the session timer start
		// from this moment.
		DataConfigs.begintime = Time.realtimeSinceStartup;
		LevelScene s = Enter();
		Assert.True(Logged(s, "mission1", "begin", "Key_Plane_ZHIDAN"));

		EngineHost.Run(5f);
		// The seconds are taken before pausing so they match what the pause handler logs.
		int seconds = (int)(Time.realtimeSinceStartup - DataConfigs.begintime);
		// Sending the app to the background records one login and the session length. It logs that
		// length in both parameters and shows the pause UI.
		EngineHost.ApplicationPause(true);
		Assert.Equal(1, DataManager.LoginCount);
		Assert.Equal(seconds, DataManager.GameDuration);
		Assert.True(seconds >= 5);
		Assert.True(Logged(s, "log1", seconds.ToString(), seconds.ToString()));
		Assert.True(s.UI.PauseUI.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}
}
