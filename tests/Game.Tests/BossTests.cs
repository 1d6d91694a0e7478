using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The boss fight with Boss_1 as a level holds it, from the warning to the results.
public class BossTests : GameTest
{
	// Counts the explosions the death chain spawns.
	public class Blast : MonoBehaviour
	{
		public static int Count;
		void OnEnable() { Count++; }
	}

	LevelScene s;
	BossControl body, part;
	Boss_1 boss;

	// The Boss_1 prefab and what the level holds for it (its entry path "bosspath_2", the map the
	// entry reads): a body holding the boss HP with one wide hittable part, short youzou, fanzhuan
	// and zhankai clips, three damage effects, the fengdun effect and its ten fire groups, of which
	// the yulin group (slot 3) shoots straight down, off the player's line. Warning at distance 20,
	// boss at 40; the camera scrolls 10 a second.
	void Enter(float hp, Action<LevelScene, GameObject> more = null)
	{
		s = LevelScene.Load("Level_01_Easy", scene =>
		{
			GameObject block = LevelScene.Part("MapBlock", scene.Prefabs);
			MapUpdate map = LevelScene.Part<MapUpdate>("MapUpdate", scene.Root);
			map.MapBlocks.Add(new MapBlock { mapBlock = block, Height = 200f });
			iTweenPath path = LevelScene.Part<iTweenPath>("BossPath", scene.Root);
			path.pathName = "bosspath_2";
			path.nodes = new List<Vector3> { new Vector3(0f, -23f, -60f), new Vector3(0f, -23f, 60f) };

			GameObject go = LevelScene.Part("Boss_1", scene.Prefabs);
			Animation clips = go.AddComponent<Animation>();
			foreach (string clip in new[] { "youzou", "fanzhuan", "zhankai" })
				clips.AddClip(clip, 0.2f);
			BossControl b = go.AddComponent<BossControl>();
			b.HealthPoint = hp;
			b.Score = 5000;
			BossControl p = LevelScene.Part<BossControl>("Body", go);
			p.HealthPoint = 1f;
			p.x_collition = 20f;
			p.z_collition = 3f;
			Boss_1 ai = go.AddComponent<Boss_1>();
			ai.distance_warnning = 20f;
			ai.distance_run = 40f;
			ai.bossControls = new BossControl[] { p };
			ai.fengdun = LevelScene.Part<ParticleSystem>("fengdun", go);
			for (int i = 0; i < 3; i++)
			{
				ai.maoyan.Add(LevelScene.Part<ParticleSystem>("maoyan", go));
				ai.damageeffect.Add(LevelScene.Part<ParticleSystem>("damage", go));
			}
			for (int i = 0; i < 10; i++)
			{
				BossFireControl group = LevelScene.Part<BossFireControl>("Fire", go);
				group.firePoint = new FireControl[0];
				ai.FireList.Add(group);
			}
			FirePointViewMode gun = LevelScene.Part<FirePointViewMode>("yulin", ai.FireList[3].gameObject);
			gun.transform.localPosition = new Vector3(15f, 0f, 0f);
			gun.bullet = scene.EnemyBullet;
			gun.fireCount = 1;
			gun.angleStart = 180f;
			gun.fireTime = gun.fireEndTime = 1000f;
			gun.bulletIntervalTime = 0.2f;
			gun.bulletSpeed = 20f;
			ai.FireList[3].firePoint = new FireControl[] { gun };
			if (more != null)
				more(scene, go);
			scene.System.BossPrefab = go;
		});
		s.Enter();
	}

	void Arrive()
	{
		RunUntil(() => s.System.bossControl != null, 10f);
		body = s.System.bossControl;
		boss = body.GetComponent<Boss_1>();
		part = boss.bossControls[0];
	}

	// The entrance ends with the zhankai opening: the part turns hittable.
	void Open()
	{
		Arrive();
		RunUntil(() => part.status == BodyStatus.canBeHit, 15f);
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

	int EnemyShots()
	{
		return s.System.EnemyBullets.Count(b => b.CompareTag("EnemyBullet"));
	}

	[Fact]
	public void Boss1_ComesInAfterTheWarning_ThenOpensToHitsAndFires()
	{
		// Sound on, music off: the boss track stays silent.
		EngineHost.RegisterResource("Sounds/bgm_boss", new AudioClip("bgm_boss", 60f));
		DataManager.SoundState = true;
		DataManager.MusicState = false;
		Enter(5000f);
		Assert.False(s.UI.WarningUI.activeSelf);
		RunUntil(() => s.UI.WarningUI.activeSelf, 5f);
		Assert.True(s.System.Distance > 20f);
		Assert.False(s.PlayerFire.fire);

		Arrive();
		Assert.True(s.System.Distance > 40f);
		Assert.False(s.System.musicManager.IsPlay("bgm_boss"));
		EngineHost.Run(0.1f);
		Assert.False(s.UI.WarningUI.activeSelf);
		Assert.True(DataConfigs.BeginFightBossSencond > 0f);
		Assert.Contains(part, s.System.Enemys);
		Assert.Equal(BodyStatus.notBeHit, part.status);
		Assert.Equal(0, EnemyShots());

		RunUntil(() => part.status == BodyStatus.canBeHit, 15f);
		Assert.True(s.PlayerFire.fire);
		Assert.True(s.UI.BossHpEnterTweenPlay.gameObject.activeSelf);
		// Its yulin guns open up once the entry clip has played out.
		RunUntil(() => EnemyShots() > 0, 3f);
	}

	[Fact]
	public void Boss1_WornDownByThePlayer_DiesInItsExplosionChain_ThenTheResultsShow()
	{
		Enter(600f, (scene, go) =>
		{
			GameObject blast = LevelScene.Part("Blast", scene.Prefabs);
			blast.AddComponent<Blast>();
			ExplosionToDie chain = go.AddComponent<ExplosionToDie>();
			chain.DelayHideBossTime = 0.2f;
			foreach (GameObject at in new[] { go.GetComponent<Boss_1>().bossControls[0].gameObject, go })
			{
				ExplosionBody e = new ExplosionBody();
				e.mBody = at;
				e.mExplosion = blast;
				// The chain waits the delay, then the duration: 0.5 s between explosions.
				e.mDelayTime = 0.3f;
				e.mDurationTime = 0.2f;
				chain.ExplosionBodys.Add(e);
			}
			go.AddComponent<PropDropOutControl>().dieToDrop.Add(Drop(scene.Coin, 3));
			go.AddComponent<Renderer>();
		});
		s.AddScoreItems();
		Blast.Count = 0;
		Open();
		ParticleSystem firstDamage = boss.damageeffect[0];
		Assert.False(firstDamage.gameObject.activeSelf);
		RunUntil(() => body.HealthPoint <= 480f, 2f);
		EngineHost.Step();
		Assert.Equal(1f, part.HealthPoint);
		Assert.Equal(body.HealthPoint / 600f, s.UI.BossHpSlider.value, 3);
		Assert.True(firstDamage.gameObject.activeSelf && firstDamage.isPlaying);

		Renderer look = body.GetComponent<Renderer>();
		RunUntil(() => body.HealthPoint <= 0f, 3f);
		Assert.DoesNotContain(part, s.System.Enemys);
		Assert.Equal(BodyStatus.notBeHit, part.status);
		Assert.Equal(5000, s.Score);
		EngineHost.Step();
		Assert.Equal(1, Blast.Count);
		Assert.True(look.enabled);
		EngineHost.Run(0.3f);
		Assert.False(look.enabled);
		EngineHost.Run(0.4f);
		Assert.Equal(2, Blast.Count);
		Assert.Equal(0, Dropped(PropsType.gold_1));
		EngineHost.Run(0.5f);
		Assert.Equal(2, Blast.Count);
		Assert.Equal(3, Dropped(PropsType.gold_1));
		Assert.False(s.UI.PauseButton.enabled);
		Assert.False(s.UI.BossHpEnterTweenPlay.gameObject.activeSelf);

		EngineHost.Run(3.5f);
		Assert.True(s.UI.StandarPassBossUI.activeSelf);
		float z = s.Player.transform.position.z;
		EngineHost.Run(3.5f);
		Assert.False(s.PlayerFire.fire);
		Assert.True(s.Player.transform.position.z > z);
		EngineHost.Run(3f);
		Assert.True(s.UI.ScoreUI.activeSelf);
		Assert.Equal("5000", s.UI.ScoreUI.GetComponent<ShowScoreItems>().ScoreLabel.text);
	}

	[Fact]
	public void Boss1_DropsProps_OnceAtEachHpMark_AndOnItsTimer()
	{
		Enter(500f, (scene, go) =>
		{
			PropDropOutControl drops = go.AddComponent<PropDropOutControl>();
			PropDropOut half = new PropDropOut();
			half.appearancePoint = 0.5f;
			half.props.Add(Drop(scene.Coin, 2));
			PropDropOut fifth = new PropDropOut();
			fifth.appearancePoint = 0.2f;
			fifth.props.Add(Drop(scene.HealthDrop, 1));
			drops.propDropOutEvent = new List<PropDropOut> { half, fifth };
			drops.dropByTime = new PropDropByTime();
			drops.dropByTime.interval = 1.5f;
			drops.dropByTime.props.Add(Drop(scene.PowerUpDrop, 1));
		});
		Arrive();
		EngineHost.Run(1.7f);
		Assert.Equal(1, Dropped(PropsType.PowerUp));

		RunUntil(() => part.status == BodyStatus.canBeHit, 15f);
		Assert.Equal(0, Dropped(PropsType.gold_1));
		RunUntil(() => body.HealthPoint <= 250f, 5f);
		EngineHost.Step();
		Assert.Equal(2, Dropped(PropsType.gold_1));
		Assert.Equal(0, Dropped(PropsType.hpPlus));
		RunUntil(() => body.HealthPoint <= 100f, 5f);
		EngineHost.Run(0.1f);
		Assert.Equal(2, Dropped(PropsType.gold_1));
		Assert.Equal(1, Dropped(PropsType.hpPlus));
	}

	[Fact]
	public void Boss1_WarnsOfItsDiagonalDash_WithTheArrow()
	{
		Arrow arrow = null;
		Enter(20000f, (scene, go) => arrow = LevelScene.Part<Arrow>("Arrow", scene.Root));
		Open();
		Assert.False(arrow.gameObject.activeSelf);
		// After the sweep and the straight dash down, the first diagonal dash is shown first.
		RunUntil(() => arrow.gameObject.activeSelf, 60f);
		Assert.Equal(2.5f, arrow.transform.localPosition.x, 3);
		Assert.Equal(135f, arrow.transform.localEulerAngles.y, 1);
		EngineHost.Run(0.9f);
		Assert.True(arrow.gameObject.activeSelf);
		EngineHost.Run(0.2f);
		Assert.False(arrow.gameObject.activeSelf);
	}

	// The Boss_2 prefab as a level holds it: a BossAI for its arrival, the boss HP (high enough to
	// stay a robot), three parts, short clips and twelve fire groups of one gun each.
	[Fact]
	public void Boss2_SweepsFromTheMiddleToTheLeft_FiringItsLeftGuns()
	{
		s = LevelScene.Load("Level_02_Easy", scene =>
		{
			GameObject go = LevelScene.Part("Boss_2", scene.Prefabs);
			Animation clips = go.AddComponent<Animation>();
			foreach (string clip in new[] { "taitou", "zhankai", "fire", "midToRight", "rightToMid", "midToLeft", "leftToMid" })
				clips.AddClip(clip, 0.1f);
			BossAI arrival = go.AddComponent<BossAI>();
			arrival.distance_warnning = 5f;
			arrival.distance_run = 10f;
			go.AddComponent<BossControl>().HealthPoint = 1e6f;
			Boss_2 ai = go.AddComponent<Boss_2>();
			ai.bossControls = new BossControl[3];
			for (int i = 0; i < 3; i++)
				ai.bossControls[i] = LevelScene.Part<BossControl>("Body", go);
			ai.hand = LevelScene.Part("hand", go).transform;
			ai.yan = LevelScene.Part<ParticleSystem>("yan", scene.Prefabs);
			ai.m_Points_XiaoFeiJI = new TriggerPoint[0];
			for (int i = 0; i < 12; i++)
			{
				BossFireControl group = LevelScene.Part<BossFireControl>("Fire", go);
				group.firePoint = new FireControl[] { LevelScene.Part<FireControl>("Gun", group.gameObject) };
				ai.FireList.Add(group);
			}
			scene.System.BossPrefab = go;
		});
		s.Enter();
		RunUntil(() => s.System.bossControl != null, 10f);
		Boss_2 boss2 = s.System.bossControl.GetComponent<Boss_2>();
		// Past the opening and the sweep right and back, it sweeps from the middle to the left.
		RunUntil(() => boss2.animation.IsPlaying("midToLeft"), 15f);
		Assert.True(boss2.FireList[4].firePoint[0].IsFire);
		Assert.False(boss2.FireList[1].firePoint[0].IsFire);
	}
}
