/*
 * Checks single rules on the least setup that shows each: a menu on a saved phone, a loaded level,
 * or a lone component on a bare GameObject, whose message handlers are called with SendMessage.
 * The builders come from GameTest and MenuScene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuScene;

// Small rules of play, each through the part of the game it shows in.
public class DetailTests : GameTest
{
	// A saved game and the menu after its first frame.
	static MainUIControl Menu()
	{
		Phone();
		return StartMenu();
	}

	[Fact]
	public void Satellite_BoughtInTheUpgradeWindow_IsOnForTheRun()
	{
		MainUIControl menu = Menu();
		Go("UpgradeWindow").AddComponent<PlayerUpdateWindow>().BuyWEIXING();
		menu.FirstStartGame();
		Assert.True(DataConfigs.WeiXingAttribute);
	}

	[Fact]
	public void Boss04_ReturningToItsStartPose_LevelsTheRoll()
	{
		// Its flight runs only in the boss fight; the return step and the frames of flight are
		// driven by name.
		Boss04Control boss = Go("Boss04").AddComponent<Boss04Control>();
		boss.enabled = false;
		// The roll starts at 30°.
		boss.transform.eulerAngles = new Vector3(0f, 0f, 30f);
		boss.gameObject.SendMessage("BossReturnBack");
		for (int i = 0; i < 60; i++)
		{
			EngineHost.Step();
			boss.gameObject.SendMessage("FlyBodyMoveRotate");
		}
		// DeltaAngle handles the wrap, so a roll of 359.5° counts as -0.5°.
		Assert.InRange(Mathf.DeltaAngle(boss.transform.eulerAngles.z, 0f), -1f, 1f);
	}

	[Fact]
	public void PowerUp_StartDirections_AreDiagonal()
	{
		PropPowerupMove move = Go("PowerUp").AddComponent<PropPowerupMove>();
		// Unit direction in the x–z plane, measured from +x toward +z; 10° gives (0.985, 0,
		// 0.174).
		Func<float, Vector3> dir = deg => new Vector3(Mathf.Cos(deg * Mathf.Deg2Rad), 0f, Mathf.Sin(deg * Mathf.Deg2Rad));
		foreach (float deg in new[] { 45f, 135f, 225f, 315f })
			Assert.False(move.PerpendicularToNormal(dir(deg)), deg + "° rejected");
		foreach (float deg in new[] { 0f, 10f, 80f, 90f, 100f, 170f, 180f, 260f, 280f, 350f })
			Assert.True(move.PerpendicularToNormal(dir(deg)), deg + "° accepted");
	}

	[Fact]
	public void PlayerGun_ResetAgain_KeepsItsFireRate()
	{
		LevelScene s = LevelScene.Load();
		s.Enter();
		EngineHost.Step();
		FirePointPlayer point = s.Player.GetComponentInChildren<FirePointPlayer>();
		// With a 0.1 s interval, one second gives about 10 shots.
		Assert.Equal(0.1f, point.intervalTime);
		// Shots from now on stay at the muzzle, so a second's shots can be counted.
		point.speed = 0f;
		for (int i = 0; i < 3; i++)
			point.Reset();
		EngineHost.Run(1f);
		// 8 to 11 shots show the three resets did not stack, which would give about 30.
		Assert.InRange(s.System.EnemyBullets.Count(b => b.CompareTag("PlayerBullet") && b.speed == 0f), 8, 11);
	}

	[Fact]
	public void AutoBomb_FromTheStore_TakesItsPrice()
	{
		Menu();
		BuildPrepareWindow(true);
		Go("GoldWindow").AddComponent<CallBuyEventFunction>();
		SendBuyFunction buy = Go("BuyAutoBomb").AddComponent<SendBuyFunction>();
		buy.RegistType = SendBuyFunction.Type.BuyAutoBoom;
		Gold = 1000;
		buy.gameObject.SendMessage("OnClick");
		EngineHost.Run(1f);
		// The gold window's CallBuyEventFunction carries out the purchase; gold drops by the
		// AutoBoom price.
		Assert.Equal(2, DataManager.GetSavedInt("Key_AutoBoom_Count"));
		Assert.Equal(1000 - JewelCostTab.GetInstance().AutoBoom, Gold);
	}

	[Fact]
	public void PayButtonWithoutConfirm_ShortOfGold_GrantsNothing()
	{
		Menu();
		Gold = 100;
		UIButtonPayEvent pay = Build<UIButtonPayEvent>("BuyBomb", b =>
		{
			b.m_Type = MoneyType.Gold;
			b.m_PayCount = 2000;
			b.ShowConfirmWindow = false;
		});
		StoreDisposableItem row = Build<StoreDisposableItem>("BombRow", r =>
		{
			r.m_KeyForItem = "Key_Boom_Count";
			r.m_LabelCount = Go("Count").AddComponent<UILabel>();
		});
		EventDelegate.Add(pay.onClick, row.BuyItem);
		EngineHost.Run(1f);
		int bombs = DataManager.BoomCount;
		pay.gameObject.SendMessage("OnClick");
		Assert.Equal(100, Gold);
		// Without a confirm window, 100 gold against a 2000 price must leave gold and bombs
		// unchanged.
		Assert.Equal(bombs, DataManager.BoomCount);
	}
}
