using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 23: the boss fight, from the warning to the pass banner and the player's exit.
public class BossTests : GameTest
{
	// What a boss script does when it arrives (as Boss04Control.Start): its parts join the enemy
	// list, the boss HP bar shows and the player may fire again; the parts open to hits after the
	// entrance (as Boss_1's run_zhankai).
	public class ArrivingBoss : BossAI
	{
		void Start()
		{
			SystemControl.instance.Enemys.AddRange(bossControls);
			SystemControl.instance.ShowBossHPPrg();
			SystemControl.instance.Player.GetComponent<PlayerFireControl>().SetFire(true);
			Invoke("Open", 0.2f);
		}

		void Open()
		{
			foreach (BossControl part in bossControls)
				part.status = BodyStatus.canBeHit;
		}
	}

	// Counts the objects spawned from a prefab (explosions, bullets).
	public class Blast : MonoBehaviour
	{
		public static int Count;
		void OnEnable() { Count++; }
	}

	LevelScene s;
	BossControl body, part;

	// A boss 20 units ahead of the player: a body holding the boss HP, and one hittable part.
	// Warning at distance 20, boss at 40; the camera scrolls 10 a second.
	void Enter(float hp, Action<LevelScene, GameObject> more = null)
	{
		s = LevelScene.Load("Level_01_Easy", scene =>
		{
			GameObject boss = LevelScene.Part("Boss", scene.Prefabs);
			boss.transform.position = new Vector3(0f, 0f, 20f);
			body = boss.AddComponent<BossControl>();
			body.HealthPoint = hp;
			body.Score = 5000;
			part = LevelScene.Part<BossControl>("Part", boss);
			part.transform.localPosition = Vector3.zero;
			part.HealthPoint = 1f;
			part.status = BodyStatus.notBeHit;
			part.x_collition = part.z_collition = 3f;
			ArrivingBoss ai = boss.AddComponent<ArrivingBoss>();
			ai.distance_warnning = 20f;
			ai.distance_run = 40f;
			ai.bossControls = new BossControl[] { part };
			if (more != null)
				more(scene, boss);
			scene.System.BossPrefab = boss;
		});
		s.Enter();
	}

	void Arrive()
	{
		RunUntil(() => s.System.bossControl != null, 10f);
		body = s.System.bossControl;
		part = body.GetComponent<ArrivingBoss>().bossControls[0];
	}

	static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; !done(); t += 1 / 30f)
		{
			Assert.True(t < seconds, "timed out");
			EngineHost.Step();
		}
	}

	static Prop Drop(PropsControl props, int count)
	{
		Prop p = new Prop();
		p.props = props;
		p.maxCount = count;
		return p;
	}

	int Dropped(PropsType type)
	{
		return s.System.Props.FindAll(p => p.m_PropType == type).Count;
	}

	// A bomb-circle hit on the part, as SystemControl deals it.
	void Hit(float power)
	{
		part.AttackInCollision(power);
		part.CheckHealthPoint();
	}

	[Fact]
	public void BossComesIn_AfterTheWarning_OnceTheDistancePassesDistanceRun()
	{
		Enter(1000f);
		Assert.True(s.System.Distance < 20f);
		Assert.False(s.UI.WarningUI.activeSelf);

		RunUntil(() => s.UI.WarningUI.activeSelf, 5f);
		Assert.True(s.System.Distance > 20f);
		Assert.False(s.PlayerFire.fire);
		Assert.Null(s.System.bossControl);

		RunUntil(() => s.System.bossControl != null, 5f);
		Assert.True(s.System.Distance > 40f);
		EngineHost.Step();
		Assert.False(s.UI.WarningUI.activeSelf);
		Assert.True(DataConfigs.BeginFightBossSencond > 0f);
		Assert.Contains(s.System.bossControl.GetComponentInChildren<ArrivingBoss>().bossControls[0], s.System.Enemys);
		Assert.True(s.UI.BossHpEnterTweenPlay.gameObject.activeSelf);
		Assert.True(s.PlayerFire.fire);
	}

	[Fact]
	public void PlayerShootsAPart_TheBossHpFalls_AndTheHpBarFollows()
	{
		Enter(1000f);
		Arrive();
		EngineHost.Run(1.5f);

		Assert.InRange(body.HealthPoint, 1f, 990f);
		Assert.Equal(0f, body.HealthPoint % 10f);
		Assert.Equal(1f, part.HealthPoint);
		Assert.Equal(body.HealthPoint / 1000f, s.UI.BossHpSlider.value, 3);
	}

	[Fact]
	public void BossDropsProps_OnceAtEachHpMark_AndOnItsTimer()
	{
		Enter(1000f, (scene, boss) =>
		{
			PropDropOutControl drops = boss.AddComponent<PropDropOutControl>();
			PropDrop0ut half = new PropDrop0ut();
			half.appearancePoint = 0.5f;
			half.props.Add(Drop(scene.Coin, 2));
			PropDrop0ut fifth = new PropDrop0ut();
			fifth.appearancePoint = 0.2f;
			fifth.props.Add(Drop(scene.HealthDrop, 1));
			drops.propDropOutEvent = new List<PropDrop0ut> { half, fifth };
			drops.dropByTime = new PropDropByTime();
			drops.dropByTime.interval = 0.5f;
			drops.dropByTime.props.Add(Drop(scene.PowerUpDrop, 1));
			// Out of the player's line of fire: only Hit lowers the HP here.
			part.x_collition = 0f;
		});
		Arrive();
		EngineHost.Run(0.7f);
		Assert.Equal(1, Dropped(PropsType.PowerUp));
		Assert.Equal(0, Dropped(PropsType.gold_1));

		Hit(600f);
		EngineHost.Step();
		Assert.Equal(400f, body.HealthPoint);
		Assert.Equal(2, Dropped(PropsType.gold_1));
		Assert.Equal(0, Dropped(PropsType.hpPlus));

		Hit(250f);
		EngineHost.Run(0.2f);
		Assert.Equal(2, Dropped(PropsType.gold_1));
		Assert.Equal(1, Dropped(PropsType.hpPlus));
	}

	[Fact]
	public void BossDies_InItsExplosionChain_ThenDropsAndHides()
	{
		Enter(30f, (scene, boss) =>
		{
			GameObject blast = LevelScene.Part("Blast", scene.Prefabs);
			blast.AddComponent<Blast>();
			ExplosionToDie chain = boss.AddComponent<ExplosionToDie>();
			chain.DelayHideBossTime = 0.2f;
			foreach (GameObject at in new[] { part.gameObject, boss })
			{
				ExplosionBody e = new ExplosionBody();
				e.mBody = at;
				e.mExplosion = blast;
				// The chain waits the delay, then the duration: 0.5 s between explosions.
				e.mDelayTime = 0.3f;
				e.mDurationTime = 0.2f;
				chain.ExplosionBodys.Add(e);
			}
			boss.AddComponent<PropDropOutControl>().dieToDrop.Add(Drop(scene.Coin, 3));
			part.gameObject.AddComponent<Renderer>();
		});
		Blast.Count = 0;
		Arrive();
		Renderer look = part.GetComponent<Renderer>();
		RunUntil(() => body.HealthPoint <= 0f, 3f);

		Assert.DoesNotContain(part, s.System.Enemys);
		Assert.Equal(BodyStatus.notBeHit, part.status);
		Assert.Equal(5000, s.Score);
		EngineHost.Step();
		Assert.Equal(1, Blast.Count);
		Assert.True(look.enabled);

		EngineHost.Run(0.3f);
		Assert.False(look.enabled);
		Assert.True(DataConfigs.EndFightBossSencond > DataConfigs.BeginFightBossSencond);
		Assert.Equal(0, Dropped(PropsType.gold_1));

		EngineHost.Run(0.4f);
		Assert.Equal(2, Blast.Count);
		Assert.Equal(0, Dropped(PropsType.gold_1));

		EngineHost.Run(0.5f);
		Assert.Equal(2, Blast.Count);
		Assert.Equal(3, Dropped(PropsType.gold_1));
		Assert.False(s.UI.PauseButton.enabled);
	}

	[Fact]
	public void ExitScence_ShowsThePassBanner_ThenThePlayerFliesOut()
	{
		// The death chain records the fight's end; with no explosions it ends at once.
		Enter(30f, (scene, boss) => boss.AddComponent<ExplosionToDie>());
		Arrive();
		RunUntil(() => body.HealthPoint <= 0f, 3f);
		EngineHost.Step();
		Assert.False(s.UI.PauseButton.enabled);

		EngineHost.Run(3.3f);
		Assert.False(s.UI.StandarPassBossUI.activeSelf);
		EngineHost.Run(0.4f);
		Assert.True(s.UI.StandarPassBossUI.activeSelf);
		EngineHost.Run(2.4f);
		Assert.False(s.UI.StandarPassBossUI.activeSelf);

		float z = s.Player.transform.position.z;
		EngineHost.Run(1.5f);
		Assert.False(s.PlayerFire.fire);
		Assert.Equal(BodyStatus.notBeHit, s.PlayerControl.status);
		Assert.True(s.Player.transform.position.z > z);

		EngineHost.Run(3f);
		Assert.True(s.UI.ScoreUI.activeSelf);
	}

	[Fact]
	public void BossHpBar_HidesWhenTheBossDies()
	{
		Enter(30f, (scene, boss) => boss.AddComponent<ExplosionToDie>());
		Arrive();
		Assert.True(s.UI.BossHpEnterTweenPlay.gameObject.activeSelf);
		RunUntil(() => body.HealthPoint <= 0f, 3f);
		EngineHost.Step();
		Assert.False(s.UI.BossHpEnterTweenPlay.gameObject.activeSelf);
	}

	[Fact]
	public void BossFireGroup_SwitchesItsFirePointsOnAndOff()
	{
		BossFireControl guns = null;
		Enter(1000f, (scene, boss) =>
		{
			scene.EnemyBullet.AddComponent<Blast>();
			guns = LevelScene.Part<BossFireControl>("Guns", scene.Root);
			guns.transform.position = new Vector3(15f, 0f, 20f);
			guns.firePoint = new FireControl[2];
			for (int i = 0; i < 2; i++)
			{
				FirePointViewMode point = LevelScene.Part<FirePointViewMode>("Gun", guns.gameObject);
				point.bullet = scene.EnemyBullet;
				point.fireCount = 1;
				point.angleStart = 180f;
				point.fireTime = point.fireEndTime = 1000f;
				point.bulletIntervalTime = 0.2f;
				point.bulletSpeed = 20f;
				guns.firePoint[i] = point;
			}
		});
		Blast.Count = 0;
		EngineHost.Run(0.5f);
		Assert.Equal(0, Blast.Count);

		guns.SetFire(value: true);
		EngineHost.Run(1f);
		Assert.InRange(Blast.Count, 6, 10);

		guns.SetFire(value: false);
		int fired = Blast.Count;
		EngineHost.Run(0.5f);
		Assert.Equal(fired, Blast.Count);
	}

	[Fact]
	public void DashWarning_ArrowShowsAtTheDashLine_ThenHides()
	{
		Arrow arrow = null;
		Enter(1000f, (scene, boss) => arrow = LevelScene.Part<Arrow>("Arrow", scene.Root));
		Assert.Same(arrow, Arrow.Instance);
		Assert.False(arrow.gameObject.activeSelf);

		Arrow.Instance.Active(2.5f, 135f);
		Assert.True(arrow.gameObject.activeSelf);
		Assert.Equal(2.5f, arrow.transform.localPosition.x, 3);
		Assert.Equal(135f, arrow.transform.localEulerAngles.y, 1);
		EngineHost.Run(0.9f);
		Assert.True(arrow.gameObject.activeSelf);
		EngineHost.Run(0.2f);
		Assert.False(arrow.gameObject.activeSelf);
	}

	[Fact]
	public void Boss04Shield_FliesItsPath_ThenTurnsHittableWithItsShield()
	{
		BodyMoveByItween move = null;
		EnemyControl shield = null;
		Enter(1000f, (scene, boss) =>
		{
			GameObject go = LevelScene.Part("Escort", scene.Root);
			go.transform.position = new Vector3(-10f, 0f, 20f);
			go.AddComponent<iTweenPath>().nodes = new List<Vector3> { new Vector3(0f, 0f, 0f), new Vector3(5f, 0f, 0f), new Vector3(5f, 0f, -5f) };
			move = go.AddComponent<BodyMoveByItween>();
			move.time = 1f;
			shield = go.AddComponent<EnemyControl>();
			shield.HealthPoint = 100f;
			shield.status = BodyStatus.notBeHit;
			go.AddComponent<Boss04ShieldControl>().ShieldDun = LevelScene.Part<ParticleSystem>("Dun", go);
		});
		ParticleSystem dun = shield.GetComponent<Boss04ShieldControl>().ShieldDun;
		Assert.False(dun.gameObject.activeSelf);

		// As Boss04Control.ShieldMoveRotate starts its escorts.
		move.GetPath();
		move.Move();
		EngineHost.Run(0.3f);
		Assert.InRange(shield.transform.position.x, -9.9f, -5.1f);
		Assert.DoesNotContain(shield, s.System.Enemys);

		EngineHost.Run(0.9f);
		Assert.Equal(new Vector3(-5f, 0f, 15f), shield.transform.position);
		Assert.Contains(shield, s.System.Enemys);
		Assert.Equal(BodyStatus.canBeHit, shield.status);
		Assert.True(dun.gameObject.activeSelf && dun.isPlaying);
	}
}
