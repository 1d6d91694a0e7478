/*
 * Tests the flows that go through the phone's carrier billing, and the game outcomes they lead to.
 * These include plane, gold and magnet purchases, a purchase held until crystals arrive, and
 * revive and failure. They also cover the graded and saved level result, score tables exchanged
 * with a local HTTP server, and the loading screen's timing. The phone's AnswerPaid flag decides
 * whether the carrier reports a payment, and phone.Payments records each product code that was
 * requested. Click waits out the buy buttons' 2 s guard before every click, and Until steps frames
 * while network answers arrive. WithServer sets SCORE_SERVER_URL for the whole test and restores
 * it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Device;
using UnityEngine;
using Xunit;
using static MenuScene;

// Carrier billing, pending purchases, revive, the result window, the score server and the loading
// screen, through the game's own classes.
public class MenuTests : GameTest
{
	#region scene building
	// A carrier buy button of the given product.
	static AdroidBuyProps PayButton(AdroidBuyProps.BuyType type)
	{
		// The product type is part of the object name, so several buttons can exist side by side.
		AdroidBuyProps pay = Add<AdroidBuyProps>("Pay_" + type);
		pay.buyType = type;
		return pay;
	}

	// A click as NGUI sends it; the buy buttons ignore clicks within 2 s of the last one.
	static void Click(Component button)
	{
		// The 2.1 s wait before every click means repeated clicks within one test are never
		// dropped by the guard.
		EngineHost.Run(2.1f);
		button.gameObject.SendMessage("OnClick");
	}

	// Steps frames until the condition holds (for answers that arrive over the network).
	static void Until(Func<bool> done)
	{
		// 500 frames with a 5 ms sleep each give the server's thread at least 2.5 s of wall time
		// to answer between frames.
		for (int i = 0; i < 500 && !done(); i++)
		{
			EngineHost.Step();
			Thread.Sleep(5);
		}
		Assert.True(done());
	}

	// A level whose score window carries ShowScoreItems and whose fail window is the strengthen tip.
	static LevelScene Level()
	{
		LevelScene s = LevelScene.Load("Level_01_Easy", scene =>
		{
			// The level starts at level 0 with no bought revive. The fail window is built
			// inactive, so its showing can be checked.
			scene.AddScoreItems();
			GameObject fail = LevelScene.Part("StrengthenUI", scene.UI.gameObject);
			fail.SetActive(false);
			FirstTimeAdjust tip = fail.AddComponent<FirstTimeAdjust>();
			tip.cancel = LevelScene.Part<UIButton>("Cancel", fail);
			tip.sure = LevelScene.Part<UIButton>("Sure", fail);
			scene.UI.StrengthenUI = tip;
			LevelScene.Part<PluginsManager>("PluginsManager", scene.Root);
			DataConfigs.CurrentLevelNum = 0;
			DataConfigs.BuyReviveNum = 0;
		});
		s.Enter();
		return s;
	}

	static void Die(LevelScene s)
	{
		// Lives are zeroed before the health check, so death at 0 HP ends the run and the revive
		// window shows, as the revive test asserts.
		DataConfigs.LifeNum = 0;
		s.PlayerControl.HealthPoint = 0;
		s.PlayerControl.CheckHealthPoint();
	}

	// The level again through the loading screen (here one that moves straight on), entered.
	static void Replay(LevelScene s)
	{
		s.UI.PlayAgain();
		// 0.5 s covers the loading screen, which in these tests loads the level straight away.
		EngineHost.Run(0.5f);
		s.Enter();
	}

	// The stand-in score server on a free port, named by the SCORE_SERVER_URL setting.
	static void WithServer(Action<ScoreServer.Server> test)
	{
		// Binding to port 0 lets the system pick a free port. The listener is stopped at once so
		// the server can bind that port.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		// The previous setting is restored in the finally block, so later tests see the
		// environment unchanged even when this one fails.
		string setting = Environment.GetEnvironmentVariable("SCORE_SERVER_URL");
		Environment.SetEnvironmentVariable("SCORE_SERVER_URL", "http://127.0.0.1:" + port);
		try
		{
			using (ScoreServer.Server server = new ScoreServer.Server())
			{
				// The server takes its port from SCORE_SERVER_URL, as this check confirms.
				Assert.Equal(port, server.Port);
				test(server);
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("SCORE_SERVER_URL", setting);
		}
	}
	#endregion

	[Fact]
	public void CarrierPlane_UnpaidGrantsNothing_PaidUnlocksAndEquips()
	{
		PhoneActivity phone = Phone();
		MainUIControl menu = BuildMenu();
		HangarControl hangar = BuildHangar();
		EngineHost.Step();
		// The second plane's buy button carries the Fighter_2 product.
		hangar.NextPlane();
		AdroidBuyProps pay = hangar.BuyPlaneButton.GetComponentInChildren<AdroidBuyProps>();
		Assert.Equal(AdroidBuyProps.BuyType.Fighter_2, pay.buyType);

		Click(pay);
		EngineHost.Step();
		EngineHost.Step();
		// Unpaid, the carrier is asked for product "4", yet after two frames for the answer
		// nothing is granted and the buy button stays.
		Assert.Equal(new[] { "4" }, phone.Payments);
		Assert.Equal(-1, DataManager.GetSavedInt("Key_Plane_SANDAN"));
		Assert.False(menu.UnlockPlaneSuccessWindow.activeSelf);
		Assert.True(hangar.BuyPlaneButton.activeSelf);

		phone.AnswerPaid = true;
		Click(pay);
		// Even when paid, the click itself grants nothing. The unlock arrives within the next two
		// frames.
		Assert.Equal(-1, DataManager.GetSavedInt("Key_Plane_SANDAN"));
		EngineHost.Step();
		EngineHost.Step();
		// The unlock is read through the perpetual item state, and the plane is equipped at the
		// same time.
		Assert.True(DataManager.GetInstance().GetPerpetualItemState("Key_Plane_SANDAN"));
		Assert.Equal(PlayerData.PlaneType.SANDAN, PlayerData.GetCurrentPlayerPlane());
		Assert.False(hangar.BuyPlaneButton.activeSelf);
		Assert.True(menu.UnlockPlaneSuccessWindow.activeSelf);
		Assert.Equal("L v 4", menu.PlaneMaxLevel.text);
		Assert.False(hangar.ViewUI.gameObject.activeSelf);
	}

	[Fact]
	public void CarrierGoldAndMagnet_GrantedOnlyWhenPaid()
	{
		PhoneActivity phone = Phone();
		MainUIControl menu = BuildMenu();
		AdroidBuyProps coins = PayButton(AdroidBuyProps.BuyType.Coin_4);
		AdroidBuyProps magnet = PayButton(AdroidBuyProps.BuyType.Magnet_2);
		GameObject buy = Go("BuyMagnet"), owned = Go("MagnetOwned", false);
		// BuyCiTie hides the objects in DestroyObjects and shows those in ActiveObjects, as the
		// last asserts check.
		Build<BuyCitie>("MagnetItem", b =>
		{
			b.DestroyObjects = new List<GameObject> { buy };
			b.ActiveObjects = new List<GameObject> { owned };
		});
		Click(coins);
		Click(magnet);
		EngineHost.Step();
		Assert.Equal(0, Gold);
		Assert.False(DataManager.IsGetCiTie);

		phone.AnswerPaid = true;
		Click(coins);
		Click(magnet);
		EngineHost.Step();
		// Only the paid Coin_4 click credits crystals, 2000 of them.
		Assert.Equal(2000, Gold);
		Assert.Equal("2000", menu.Label_Gold_Count.text);
		Assert.True(DataManager.IsGetCiTie);
		// Both rounds ask the carrier, unpaid then paid: "2" for coins and "7" for the magnet.
		Assert.Equal(new[] { "2", "7", "2", "7" }, phone.Payments);
		BuyCitie.Instance().BuyCiTie();
		Assert.False(buy.activeSelf);
		Assert.True(owned.activeSelf);
	}

	[Fact]
	public void PendingPurchase_CompletesOnceCrystalsAreToppedUp()
	{
		PhoneActivity phone = Phone();
		MainUIControl menu = BuildMenu();
		BuildPrepareWindow(true);
		SendBuyFunction buyBooms = Add<SendBuyFunction>("BuyBooms");
		buyBooms.RegistType = SendBuyFunction.Type.BuyBoom;
		// The gold window carries CallBuyEventFunction, which completes the held purchase once
		// crystals arrive.
		menu.Store_Window_BuyGold.AddComponent<CallBuyEventFunction>();
		EngineHost.Step();
		menu.Store_Window_BuyProp_List.SetActive(true);

		// Short of crystals: the purchase waits in the gold window.
		buyBooms.gameObject.SendMessage("OnClick");
		// With 0 crystals the bomb buy waits, and the prop list stays open behind the gold window.
		menu.ShowStoreBuyGoldWindow();
		EngineHost.Run(1f);
		Assert.Equal(0, DataManager.BoomCount);
		Assert.True(menu.Store_Window_BuyProp_List.activeSelf);

		// 3000 crystals from the carrier; the waiting purchase then goes through once.
		phone.AnswerPaid = true;
		AdroidBuyProps coins = PayButton(AdroidBuyProps.BuyType.Coin_6);
		Click(coins);
		EngineHost.Run(1f);
		Assert.Equal(3, DataManager.BoomCount);
		// Coin_6 credits 3000. The held purchase then spends Boom_3 for 3 bombs and closes both
		// windows.
		Assert.Equal(3000 - JewelCostTab.GetInstance().Boom_3, Gold);
		Assert.False(menu.Store_Window_BuyProp_List.activeSelf);
		Assert.False(menu.Store_Window_BuyGold.activeSelf);

		// The gold window opened later only for crystals buys nothing more.
		menu.ShowStoreBuyGoldWindow();
		Click(coins);
		EngineHost.Run(1f);
		Assert.Equal(3, DataManager.BoomCount);
		// The second top-up only adds 3000, leaving 6000 − Boom_3, and buys no more bombs.
		Assert.Equal(6000 - JewelCostTab.GetInstance().Boom_3, Gold);
	}

	[Fact]
	public void Revive_PaidRevivesAndDecliningOpensTheFailWindow()
	{
		LevelScene s = Level();
		Die(s);
		Assert.True(s.UI.ReviveUI.activeSelf);
		AdroidBuyProps revive = LevelScene.Part<AdroidBuyProps>("Revive", s.UI.ReviveUI);
		// The revive button sits inside the revive window and sells Revive_2.
		revive.buyType = AdroidBuyProps.BuyType.Revive_2;

		Click(revive);
		EngineHost.Step();
		EngineHost.Step();
		// The unpaid answer leaves the player dead.
		Assert.True(s.PlayerControl.IsDie);
		s.Phone.AnswerPaid = true;
		Click(revive);
		EngineHost.Step();
		Assert.False(s.PlayerControl.IsDie);
		Assert.False(s.UI.ReviveUI.activeSelf);
		Assert.True(s.PlayerFire.fire);
		// A paid revive restores the player, resumes firing and counts one bought revive.
		Assert.Equal(1, DataConfigs.BuyReviveNum);

		// The second death comes after 4 s of play.
		EngineHost.Run(4f);
		Die(s);
		ReviveUIControl.instance.NotRevive();
		// Declining sets the static flag. 1.2 s later the strengthen tip shows instead of the
		// score window, and a failed event for mission1 is logged.
		Assert.True(GameUIControl.NotReviveAfterDead);
		EngineHost.Run(1.2f);
		Assert.True(s.UI.StrengthenUI.gameObject.activeSelf);
		Assert.False(s.UI.ScoreUI.activeSelf);
		Assert.Contains(s.Phone.Events, e => e.Contains("mission1") && e.Contains("failed"));
	}

	[Fact]
	public void PlayAgain_AfterGivingUp_StartsAFreshRunThatCanPass()
	{
		LevelScene s = Level();
		// The loading scene loads the chosen level at once, so Replay comes back to this level.
		EngineHost.RegisterScene("LoadingScence", () => Application.LoadLevel(Global.loadLevelName));
		Die(s);
		ReviveUIControl.instance.NotRevive();
		EngineHost.Run(1.2f);
		Assert.True(s.UI.StrengthenUI.gameObject.activeSelf);

		Replay(s);
		// The fresh run restores 2 lives after Die zeroed them.
		Assert.Equal(2, DataConfigs.LifeNum);
		s.System.ExitScence();
		EngineHost.Run(10.5f);
		// This run reaches the score window after the exit: the earlier giving up does not carry
		// over.
		Assert.True(s.UI.ScoreUI.activeSelf);
		Assert.False(s.UI.StrengthenUI.gameObject.activeSelf);
	}

	[Fact]
	public void LevelResult_GradesTheKillShareOfThisRunOnly()
	{
		LevelScene s = Level();
		EngineHost.RegisterScene("LoadingScence", () => Application.LoadLevel(Global.loadLevelName));
		// An enemy straight ahead at z 15 is shot down within 3 s, so the kill share is 100 and
		// the grade is "SSS".
		s.AddEnemies(new Vector3(0f, 0f, 15f));
		EngineHost.Run(3f);
		s.System.ExitScence();
		EngineHost.Run(10.5f);
		ShowScoreItems items = s.UI.ScoreUI.GetComponent<ShowScoreItems>();
		Assert.Equal(100, items.KillPercent.Score);
		Assert.Equal("SSS", items.AppraiseLabel.text);

		// The replay meets one enemy out of the line of fire and kills none.
		Replay(s);
		// At x 8 the enemy is out of the line of fire. The replay kills none and grades "D", with
		// the first run's kill not counted.
		s.AddEnemies(new Vector3(8f, 0f, 15f));
		EngineHost.Run(1f);
		s.System.ExitScence();
		EngineHost.Run(10.5f);
		items = s.UI.ScoreUI.GetComponent<ShowScoreItems>();
		Assert.Equal(0, items.KillPercent.Score);
		Assert.Equal("D", items.AppraiseLabel.text);
	}

	[Fact]
	public void LevelResult_AfterTheExit_SavesBestScoreAndOpensTheNextLevel()
	{
		WithServer(server =>
		{
		LevelScene s = Level();
		// A percent table for this level as the menu's download saves it.
		AllPercentInfos table = new AllPercentInfos();
		// This table sets level 1, difficulty 0, to thresholds 1000, 1200, 2000, 3000 and 4000. A
		// score of 1500 beats 2 of the 5, which shows as the "40%" below.
		table.ParseJson("{\"reslut\":[{\"scores\":[1000,1200,2000,3000,4000],\"difficulty\":0,\"level\":1}]}");
		table.SaveData();
		s.System.AddScore(1500);
		s.System.AddGold(40);
		s.System.ExitScence();
		EngineHost.Run(9f);
		Assert.False(s.UI.ScoreUI.activeSelf);
		EngineHost.Run(1.5f);
		// The score window appears between 9 and 10.5 s after the exit.
		Assert.True(s.UI.ScoreUI.activeSelf);
		ShowScoreItems items = s.UI.ScoreUI.GetComponent<ShowScoreItems>();
		Assert.Equal("1500", items.ScoreLabel.text);
		Assert.Equal("1500", items.BestScoreLabel.text);
		Assert.Equal("D", items.AppraiseLabel.text);
		Assert.Equal(1500, LevelScoreManager.GetInstance().GetRecoredScore(1, DifficultyType.Easy));
		Assert.Equal(40, Gold);
		Assert.Equal("40%", items.PercentLabel.text);
		// Passing level 1 raises the highest passed level to 2.
		Assert.Equal(2, LevelManager.GetInstance().CurrentHighestLevelOfPassed);
		// The score is uploaded while frames run, so the test waits for the server to record it.
		Until(() => server.Scores.Count == 1);
		Assert.Equal(1500, server.Scores[0].score);
		Assert.Equal(1, server.Scores[0].level);
		Assert.Equal((int)DifficultyType.Easy, server.Scores[0].difficulty);

		// The level map shows level 2 open and level 3 locked.
		UpdateCurrentLevelButton map = BuildLevelMap();
		Assert.True(map.list[1].GetComponent<StartLoadLevel>().CanLoad);
		Assert.False(map.LockSprites[1].activeSelf);
		Assert.False(map.list[2].GetComponent<StartLoadLevel>().CanLoad);
		Assert.True(map.LockSprites[2].activeSelf);
		});
	}

	[Fact]
	public void Menu_DownloadsAndSavesTheScoreTables()
	{
		WithServer(server =>
		{
			Phone();
			// The scores are added out of order, and the saved table holds them in ascending
			// order.
			foreach (int score in new[] { 400, 100, 300, 200, 500 })
				server.Scores.Add(new ScoreServer.Server.Score { id = "phone", name = "phone", score = score, level = 2, difficulty = (int)DifficultyType.Easy });
			BuildMenu();
			// A non-empty saved table means the menu's download has finished.
			Until(() => DataManager.GetString("Key_AllPercentInfos") != "");
			AllPercentInfos tables = new AllPercentInfos();
			tables.LoadeFromFile();
			Assert.Single(tables.percentInfos);
			Assert.Equal(new[] { 100, 200, 300, 400, 500 }, tables.GetPercentInfo(2, (int)DifficultyType.Easy).scores);
			// The download date is stored as today's short date string.
			Assert.Equal(DateTime.Now.ToShortDateString(), DataManager.GetString("key_lastDropdown"));
		});
	}

	[Fact]
	public void LoadingScreen_ActivatesTheLevelAfterItsMinimumTime()
	{
		LoadingManager loading = null;
		// The Start scene's MainUIManager is given no buttons, and its LoadLevel passes through
		// LoadingScence.
		EngineHost.RegisterScene("Start", () => Add<MainUIManager>("MainUIManager").MainUIBtns = new BoxCollider[0]);
		EngineHost.RegisterScene("MainUI", () => { });
		EngineHost.RegisterScene("LoadingScence", () => loading = Build<LoadingManager>("Loading", l =>
		{
			l.m_ProgressTween = Add<LoadingSpriteTween>("Progress");
			l.m_ProgressTween.m_TargetSlider = l.m_ProgressTween.gameObject.AddComponent<UISlider>();
			l.Tween = l.m_ProgressTween.gameObject.AddComponent<TweenAlpha>();
			l.Sprite = Go("Sprite");
			l.Sprite.transform.parent = l.m_ProgressTween.transform.parent = l.transform;
		}));
		EngineHost.RegisterScene("Level_01_Easy", () => Go("Level"));
		EngineHost.LoadFirstScene();
		GameObject.FindObjectOfType<MainUIManager>().LoadLevel("Level_01_Easy");
		EngineHost.Run(1f);
		Assert.Equal("LoadingScence", Application.loadedLevelName);

		EngineHost.Run(3.5f);
		Assert.Equal("LoadingScence", Application.loadedLevelName);
		// At 4.5 s the level is still waiting, and the progress slider is partway, between 0.6 and
		// 0.99.
		Assert.InRange(loading.m_ProgressTween.m_TargetSlider.value, 0.6f, 0.99f);

		EngineHost.Run(1.5f);
		Assert.Equal("Level_01_Easy", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Level"));
		// Unity's bool conversion makes this check that the loading object has not been destroyed
		// when the level activates.
		Assert.True(loading);
		Assert.False(loading.Sprite.activeSelf);
	}
}
