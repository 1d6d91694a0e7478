/*
 * Each test plays Level_01_Easy through LevelScene and EngineHost: it places enemies or drops,
 * presses the level's item buttons, advances the engine clock, then checks score, gold, health, UI
 * windows and the enemy, bullet and prop lists on s.System. Values the level depends on are set
 * before entry, either saved through DataManager and DataConfigs or changed on prefabs in a setup
 * callback. Time moves only through Run, a fixed span, or RunUntil, which steps frames until a
 * condition holds and fails the test if it never does.
 */
using UnityEngine;
using Xunit;

// Combat in a level, driven through SystemControl's collision checks and the level's own buttons.
public class CombatTests : GameTest
{
	/// <summary>
	/// The setup callback goes to LevelScene.Load and Enter is called only afterwards, so prefab
	/// changes made in it are in place before the level starts.
	/// </summary>
	static LevelScene Enter(System.Action<LevelScene> setup = null)
	{
		LevelScene scene = LevelScene.Load("Level_01_Easy", setup);
		scene.Enter();
		return scene;
	}

	/// <summary>
	/// Sets restoreHP on the enemy prefab to 1e6; the tests that use it need enemies to stay in
	/// play for seconds while the player's gun fires, which without it downs an enemy within three
	/// seconds.
	/// </summary>
	static void Tough(LevelScene s)
	{
		s.EnemyPrefab.GetComponent<EnemyControl>().restoreHP = 1e6f;
	}

	static void Run(float seconds) { EngineHost.Run(seconds); }

	/// <summary>
	/// Steps 1/30 s frames until done holds or about seconds × 30 frames have passed (90 for the
	/// default 3 s), then asserts done once more, so a condition met on the last frame passes and a
	/// timeout fails.
	/// </summary>
	static void RunUntil(System.Func<bool> done, float seconds = 3f)
	{
		for (float t = 0f; t < seconds && !done(); t += 1f / 30f)
			EngineHost.Step();
		Assert.True(done());
	}

	[Fact]
	public void PlayerShootsAnEnemyDown_ScoreGoldAndKillCount()
	{
		LevelScene s = Enter();
		s.AddEnemies(new Vector3(0f, 0f, 15f));
		// The trigger point spawns its enemy during play, so the test waits for it before reading
		// Enemys[0].
		RunUntil(() => s.System.Enemys.Count == 1);
		EnemyControl enemy = s.System.Enemys[0];
		Assert.Equal(0, s.Score);

		// One kill is expected to give 100 score and 5 gold, and one enemy killed out of one gives
		// GetKilledPercent 100.
		RunUntil(() => s.System.Enemys.Count == 0);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(100, s.Score);
		Assert.Equal(5, s.Gold);
		Assert.Equal(100, PlayerAccounts.GetIntance().GetKilledPercent());
	}

	[Fact]
	public void SecondPlane_RaisesEachEnemysSecondDrop_AndAPointWithOneDropStillSpawnsItsEnemy()
	{
		DataManager.SaveValue("Key_CurrentPlaneType", (int)PlayerData.PlaneType.SANDAN);
		DataManager.SaveValue("key_SecondPlaneLevel", 3);
		LevelScene s = Enter(Tough);
		// Point two spawns two enemies, each given a coin and a PowerUpDrop capped at 1; point one
		// spawns one enemy with only a coin.
		TriggerPoint two = s.AddEnemies(new Vector3(-5f, 0f, 15f), num: 2);
		two.propsList.Add(new Prop { props = s.Coin, maxCount = 1 });
		two.propsList.Add(new Prop { props = s.PowerUpDrop, maxCount = 1 });
		TriggerPoint one = s.AddEnemies(new Vector3(5f, 0f, 15f));
		one.propsList.Add(new Prop { props = s.Coin, maxCount = 1 });
		Run(1.5f);
		Assert.Equal(3, s.System.Enemys.Count);
		// The trigger point's own second Prop must stay at 1, so the raise to 3 must land on the
		// spawned enemies' lists, not on this shared template.
		Assert.Equal(1, two.propsList[1].maxCount);
		Assert.All(s.System.Enemys.FindAll(e => e.propsList.Count == 2), e => Assert.Equal(3, e.propsList[1].maxCount));
		// Exactly one enemy carries one drop, so point one still spawned its enemy.
		Assert.Single(s.System.Enemys.FindAll(e => e.propsList.Count == 1));
	}

	[Fact]
	public void PlayerRocket_HomesOnTheNearestEnemyOnScreen_PastOneOffScreenAndUnhittable()
	{
		LevelScene s = Enter(Tough);
		s.AddEnemies(new Vector3(8f, 0f, 10f));
		RunUntil(() => s.System.Enemys.Count == 1);
		s.AddEnemies(new Vector3(0f, 0f, 60f));
		RunUntil(() => s.System.Enemys.Count == 2);
		// The later enemy, at z 60, is made unhittable, leaving the near one at (8, 0, 10) as the
		// target the test expects.
		s.System.Enemys[1].status = BodyStatus.notBeHit;

		GameObject prefab = LevelScene.Part("Rocket", s.Prefabs);
		prefab.tag = "PlayerBullet";
		BulletControl rocket = prefab.AddComponent<BulletControl>();
		rocket.followRoket = true;
		rocket.prepareTime = 0f;
		rocket.speed = 10f;
		rocket.followTime = 5f;
		rocket.followAngle = 90f;
		rocket = SystemControl.GetObject(prefab, s.Player.transform.position, Quaternion.identity).GetComponent<BulletControl>();
		rocket.Reset();
		Run(0.5f);
		// If the player sits near the origin, the bearing to (8, 0, 10) is atan(8 / 10), about
		// 39°, inside 20 to 60, while turning to the far enemy straight ahead would leave the yaw
		// near 0°.
		Assert.InRange(rocket.transform.eulerAngles.y, 20f, 60f);
	}

	[Fact]
	public void EnemyBullets_LowerThePlayersHp()
	{
		LevelScene s = Enter(Tough);
		s.AddEnemies(new Vector3(0f, 0f, 15f), fires: true, interval: 0.5f);
		Run(2.5f);

		PlayerControl player = s.PlayerControl;
		// Health must stay above 0 yet be at least 50 below the maximum, and the loss must be a
		// whole multiple of 25: with a maximum of 200, three hits leave 125, a loss of 75.
		Assert.InRange(player.HealthPoint, 1f, player.PlayerMaxHp - 50f);
		Assert.Equal(0f, (player.PlayerMaxHp - player.HealthPoint) % 25f);
		Assert.Equal(player.HealthPoint / player.PlayerMaxHp, s.UI.PlayerHpSlider.value, 3);
		// EnemyBullets also holds player bullets, hence the tag filters; no enemy bullet may still
		// be listed below z -2.
		Assert.DoesNotContain(s.System.EnemyBullets, b => b.CompareTag("EnemyBullet") && b.transform.position.z < -2f);
	}

	[Fact]
	public void BossLaser_EachShotGrowsItsHitBoxFromTheSameStart()
	{
		LevelScene s = Enter();
		GameObject go = LevelScene.Part("Laser", s.Root);
		// The object stays inactive while its parts and fields are set, so the component first
		// wakes with a 1 × 2 hit box and a 0.2 s start already in place.
		go.SetActive(false);
		IonizationControl laser = go.AddComponent<IonizationControl>();
		laser.prepareEffect = LevelScene.Part<ParticleSystem>("Charge", go);
		laser.Anim = LevelScene.Part<NcSpriteAnimation>("Beam", go);
		laser.x_collition = 1f;
		laser.z_collition = 2f;
		laser.StartLaserTime = 0.2f;
		go.SetActive(true);
		Run(1f);
		float depth = laser.z_collition;
		Assert.True(depth > 2f);
		RunUntil(() => !go.activeSelf);
		go.SetActive(true);
		Run(1f);
		// The second shot, fired after RunUntil has seen the laser switch itself off, must reach
		// the same depth to two decimals, so it restarts from 2 and not from the grown value.
		Assert.Equal(depth, laser.z_collition, 2);
	}

	[Fact]
	public void CoinPickUp_AddsGold()
	{
		LevelScene s = Enter();
		PropsControl coin = s.Drop(s.Coin, s.Player.transform.position + new Vector3(1f, 0f, 1f));
		Run(0.2f);
		// One coin adds exactly Gold_1_Num, and the coin is switched off and removed from the
		// props list.
		Assert.Equal(SystemControl.Gold_1_Num, s.Gold);
		Assert.False(coin.gameObject.activeSelf);
		Assert.Empty(s.System.Props);
	}

	[Fact]
	public void HealthPickUp_HealsFifty()
	{
		LevelScene s = Enter();
		s.PlayerControl.HealthPoint = 100f;
		s.Drop(s.HealthDrop, s.Player.transform.position + new Vector3(0f, 0f, 2f));
		Run(3f);
		Assert.Equal(150f, s.PlayerControl.HealthPoint);
		Assert.True(s.PlayerControl.EatEffect.activeSelf);
	}

	[Fact]
	public void PowerUpPickUp_RaisesTheGunPower()
	{
		LevelScene s = Enter();
		Assert.Equal(0, s.PlayerFire.getBulletPower());
		s.Drop(s.PowerUpDrop, s.Player.transform.position + new Vector3(-1f, 0f, 0f));
		Run(0.2f);
		Assert.Equal(1, s.PlayerFire.getBulletPower());
	}

	[Fact]
	public void PlayerGun_KeepsFiringThroughAQuickToggle_AndAGunChangeMidBurstWaitsForItsEnd()
	{
		LevelScene s = Enter();
		PlayerFireControl fire = s.PlayerFire;
		PlayerFirePowerControl level = fire.fireType[0].FirePower[0];
		// Turning fire off and on within one frame must not stop the gun; 0.1 s later the first
		// power level is still active.
		fire.SetFire(false);
		fire.SetFire(true);
		Run(0.1f);
		Assert.True(level.gameObject.activeSelf);

		// Two PowerUp calls from power 0 start breakOut; switching to bullet type 1 during it
		// leaves that type's FirePower[1] idle until the burst has ended, within 5.5 s.
		fire.PowerUp();
		fire.PowerUp();
		Assert.True(fire.breakOut);
		fire.setBulletType(1);
		Assert.False(fire.fireType[1].FirePower[1].fire);
		Run(5.5f);
		Assert.False(fire.breakOut);
		Assert.True(fire.fireType[1].FirePower[1].fire);
	}

	[Fact]
	public void Bomb_ClearsEnemiesAndTheirBullets()
	{
		LevelScene s = Enter();
		DataManager.BoomCount = 1;
		s.AddEnemies(new Vector3(8f, 0f, 12f), num: 3, fires: true, interval: 0.2f);
		Run(1.5f);
		Assert.Equal(3, s.System.Enemys.Count);
		Assert.Contains(s.System.EnemyBullets, b => b.CompareTag("EnemyBullet"));

		// Launching spends the one bomb, counts a use and makes the player invincible at once;
		// within 0.5 s enemies and enemy bullets are gone and the score is 300, 100 for each of
		// three, and 2 s later the player can be hit again.
		s.ItemBar.LauncherBomp();
		Assert.Equal(0, DataManager.BoomCount);
		Assert.Equal(1, DataConfigs.UsetBoomCount);
		Assert.Equal(BodyStatus.invincible, s.PlayerControl.status);
		Run(0.5f);
		Assert.Empty(s.System.Enemys);
		Assert.DoesNotContain(s.System.EnemyBullets, b => b.CompareTag("EnemyBullet"));
		Assert.Equal(300, s.Score);
		Run(2f);
		Assert.Equal(BodyStatus.canBeHit, s.PlayerControl.status);
	}

	[Fact]
	public void Bomb_BlastBackInItsPoolHurtsNoMore_AndReusedCountsOnce()
	{
		LevelScene s = Enter(scene =>
		{
			scene.EnemyPrefab.GetComponent<EnemyControl>().restoreHP = 2000f;
			TimeToSpool life = scene.BombSuper.AddComponent<TimeToSpool>();
			life.lifeTime = 1f;
			life.toSpool = true;
		});
		DataManager.BoomCount = 2;
		s.ItemBar.LauncherBomp();
		// By now the blast's 1 s lifetime has passed; an enemy placed afterwards must keep its
		// full 2000 health, and the second launch must leave propsCircle with a single entry.
		Run(1.5f);
		s.AddEnemies(new Vector3(8f, 0f, 12f));
		Run(1.5f);
		Assert.Equal(2000f, Assert.Single(s.System.Enemys).HealthPoint);

		s.ItemBar.LauncherBomp();
		Assert.Single(s.System.propsCircle);
	}

	[Fact]
	public void Potion_HealsHalfTheMaximumOverTime()
	{
		LevelScene s = Enter();
		DataManager.HealthPots = 1;
		PlayerControl player = s.PlayerControl;
		player.HealthPoint = 100f;
		s.System.UpdatePlayerHpPrg();

		s.ItemBar.UseHealthPots();
		Assert.Equal(0, DataManager.HealthPots);
		Run(1f);
		// After 1 s the heal is partial, 110 to 140; 10 s later it has added exactly half the
		// maximum, e.g. 100 + 300 / 2 = 250 for a maximum of 300.
		Assert.InRange(player.HealthPoint, 110f, 140f);
		Run(10f);
		Assert.Equal(100f + player.PlayerMaxHp / 2, player.HealthPoint);
		Assert.False(s.UI.BuyHealthPotUI.activeSelf);
	}

	[Fact]
	public void Shield_BlocksEnemyBulletsForAWhile()
	{
		LevelScene s = Enter(Tough);
		int price = JewelCostTab.GetInstance().Shield_3;
		DataManager.GetInstance().Value_Gold_Count = price + 100;
		// With no shield owned the button opens the buy window; buying closes it, raises the
		// shield, leaves BuyShieldCount - 1 in stock and takes the price from price + 100, leaving
		// 100.
		s.ItemBar.UseShieldButton();
		Assert.True(s.UI.BuyShieldUI.activeSelf);
		s.UI.BuyShieldButton();
		Assert.False(s.UI.BuyShieldUI.activeSelf);
		Assert.True(s.PlayerControl.Shield.activeSelf);
		Assert.Equal(DataConfigs.BuyShieldCount - 1, DataManager.Shield);
		Assert.Equal(100, DataManager.GetInstance().Value_Gold_Count);

		s.AddEnemies(new Vector3(0f, 0f, 15f), fires: true, interval: 0.3f);
		// Under fire every 0.3 s health stays full for 4 s, and by 7 s the shield is down and hits
		// get through.
		Run(4f);
		Assert.Equal(s.PlayerControl.PlayerMaxHp, s.PlayerControl.HealthPoint);
		Run(3f);
		Assert.False(s.PlayerControl.Shield.activeSelf);
		Assert.True(s.PlayerControl.HealthPoint < s.PlayerControl.PlayerMaxHp);
	}

	[Fact]
	public void Shield_AnOwnedOneOpensWhenItsDialRunsOut()
	{
		LevelScene s = Enter();
		DataManager.Shield = 2;
		s.ItemBar.UseShieldButton();
		Assert.False(s.UI.BuyShieldUI.activeSelf);
		Run(1f);
		// Two shields are owned, so no buy window opens; after two presses and 2.1 s the shield is
		// up and only one was taken from stock.
		s.ItemBar.UseShieldButton();
		Run(1.1f);
		Assert.True(s.PlayerControl.Shield.activeSelf);
		Assert.Equal(1, DataManager.Shield);
	}

	[Fact]
	public void Death_SpendsALifeThenOpensTheReviveWindow()
	{
		LevelScene s = Enter(scene =>
		{
			Tough(scene);
			scene.EnemyBullet.GetComponent<BulletControl>().AttackPower = 1000f;
			DataConfigs.LifeNum = 1;
		});
		PlayerControl player = s.PlayerControl;
		s.AddEnemies(new Vector3(0f, 0f, 15f), fires: true, interval: 1f);
		RunUntil(() => player.IsDie);
		// With one life set, the first death spends it without the revive window, and the player
		// returns within ReviveDelay + 0.1 s at full health, invincible, with AllReviveNum 1.
		Assert.Equal(0, DataConfigs.LifeNum);
		Assert.False(s.UI.ReviveUI.activeSelf);
		Assert.False(s.PlayerFire.fire);

		RunUntil(() => !player.IsDie, player.ReviveDelay + 0.1f);
		Assert.Equal(player.PlayerMaxHp, player.HealthPoint);
		Assert.Equal(BodyStatus.invincible, player.status);
		Assert.Equal(1, player.AllReviveNum);

		RunUntil(() => player.IsDie, 8f);
		// With no lives left, the next death opens the revive window, and Revive brings the player
		// back firing with AllReviveNum 2.
		Assert.True(s.UI.ReviveUI.activeSelf);

		ReviveUIControl.instance.Revive();
		Assert.False(player.IsDie);
		Assert.True(s.PlayerFire.fire);
		Assert.Equal(2, player.AllReviveNum);
	}

	[Fact]
	public void AutoBomb_WithNoBombLeft_ThePlayerDies()
	{
		LevelScene s = Enter(scene =>
		{
			Tough(scene);
			scene.EnemyBullet.GetComponent<BulletControl>().AttackPower = 1000f;
			DataConfigs.AutoBoomAttribute = true;
			DataManager.BoomCount = 0;
		});
		s.AddEnemies(new Vector3(0f, 0f, 15f), fires: true, interval: 1f);
		RunUntil(() => s.PlayerControl.IsDie);
		// Auto bomb is on but none is owned, so the player dies and the bomb-buying window must
		// not open.
		Assert.False(s.UI.BuyBoomUI.activeSelf);
	}

	[Fact]
	public void PauseAndResume_FreezeAndReleaseTime()
	{
		LevelScene s = Enter();
		Run(0.5f);
		s.UI.GamePause();
		Assert.True(s.UI.PauseUI.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(s.Player.GetComponent<InputControl>().canMove);
		float distance = s.System.Distance;
		Run(1f);
		// While paused, a second of stepping must leave Distance unchanged; after resuming it must
		// grow by more than 5 in one second.
		Assert.Equal(distance, s.System.Distance);

		s.UI.GameContinue();
		Assert.False(s.UI.PauseUI.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(s.Player.GetComponent<InputControl>().canMove);
		Run(1f);
		Assert.True(s.System.Distance > distance + 5f);
	}

	[Fact]
	public void LevelledWingman_FiresItsLevelsHarderBullets()
	{
		DataManager.SaveValue("Key_Liaoji_ZhiXianDaoDanLiaoJi", 2);
		PlayerData.SetCurrentLiaoji("Key_Liaoji_ZhiXianDaoDanLiaoJi");
		LevelScene s = Enter();
		Run(0.5f);
		// The saved level 2 for ZhiXianDaoDanLiaoJi must show as a listed bullet with AttackPower
		// 20 within 0.5 s.
		Assert.Contains(s.System.EnemyBullets, b => b.AttackPower == 20f);
	}
}
