/*
 * Tests that run single visual-effect, animation and layout components through the engine loop,
 * and check the transforms, materials, emitters and UI they drive after a set amount of simulated
 * time. Most tests build bare GameObjects, set public fields while the object is inactive or
 * before the first step, and then advance time with EngineHost.Step or EngineHost.Run. The later
 * tests load a level scene so that components needing the player, cameras or UI can run. Shared
 * helpers compare floats and vectors within a tolerance, step until a condition holds, and read
 * texture offsets and scales that materials keep privately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The visual-effect, animation and layout behaviours, run through the engine loop (the
// ones needing project code in a level scene).
public class EffectTests : GameTest
{
	/// <summary>
	/// Passes when actual is within tolerance of expected on either side, both ends included.
	/// </summary>
	static void Near(float expected, float actual, float tolerance = 0.05f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	[Fact]
	public void RotationSelf_TurnsAtItsSpeedAfterTheDelay()
	{
		// Delay 0.5 s and 90°/s over a 1.5 s run leaves one second of turning, so z should reach
		// about 90°. The 4° slack covers how the delay and the last frame line up with the step
		// size.
		var spin = new GameObject("spin").AddComponent<RotationSelf>();
		spin.z = true;
		spin.speed_angle_z = 90f;
		spin.delayTime = 0.5f;
		EngineHost.Run(1.5f);
		Near(90f, spin.transform.localEulerAngles.z, 4f);
	}

	[Fact]
	public void RotateAround_SwingsOutAndBackAroundItsCentre()
	{
		var centre = new GameObject("centre");
		var orbit = new GameObject("orbit").AddComponent<RotateAround>();
		// Starts one unit out on x. A quarter turn about up carries (1,0,0) to (0,0,-1), and the
		// test expects that after the first second at 90°/s.
		orbit.transform.position = new Vector3(1f, 0f, 0f);
		orbit.RotateAroundBy = centre;
		orbit.RotateAxis = Vector3.up;
		orbit.speed = 90f;
		orbit.Angle = 1f;
		EngineHost.Run(1f);
		Vector3 p = orbit.transform.position;
		Near(0f, p.x, 0.1f);
		Near(-1f, p.z, 0.1f);
		// One more second brings it back to the start on x. The radius check shows the swing keeps
		// its distance of 1 from the centre.
		EngineHost.Run(1f);
		Near(1f, orbit.transform.position.x, 0.1f);
		Near(1f, orbit.transform.position.magnitude, 0.01f);
	}

	[Fact]
	public void ScaleSelf_GrowsToItsEndScaleThenHides()
	{
		var go = new GameObject("pulse");
		var scale = go.AddComponent<ScaleSelf>();
		scale.StartScale = Vector3.one;
		scale.EndScale = new Vector3(3f, 3f, 3f);
		scale.timeUp = 1f;
		scale.BigHide = true;
		// The first step lets the component initialise before timing starts. Half of timeUp then
		// puts scale x near the middle of 1 and 3, which is about 2. The 1.5 to 2.5 window leaves
		// room for easing and frame rounding.
		EngineHost.Step();
		EngineHost.Run(0.5f);
		Assert.InRange(go.transform.localScale.x, 1.5f, 2.5f);
		// At 0.96 s of the 1 s growth the scale is near its end value of 3. The next 0.1 s passes
		// the end, and BigHide should then deactivate the object.
		EngineHost.Run(0.46f);
		Near(3f, go.transform.localScale.x);
		EngineHost.Run(0.1f);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void ColorChanger_PulsesTheMeshAlpha()
	{
		var go = new GameObject("glow");
		var filter = go.AddComponent<MeshFilter>();
		// Gives the mesh three vertices, so the changer should write one colour per vertex.
		filter.mesh.vertices = new Vector3[3];
		var changer = go.AddComponent<ColorChanger>();
		changer.speed = 1f;
		EngineHost.Run(1f);
		Color[] colors = filter.mesh.colors;
		Assert.Equal(3, colors.Length);
		// The expected alpha is computed from the same level time the component saw. The check
		// therefore holds however many frames the run took.
		Near(Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f)), colors[2].a, 0.01f);
	}

	[Fact]
	public void RandomAngleStart_PicksAnAngleInItsRangeWhenEnabled()
	{
		var go = new GameObject("debris");
		// The component is added while inactive so both angle bounds are set before activation
		// triggers its random pick.
		go.SetActive(false);
		var start = go.AddComponent<RandomAngleStart>();
		start.angleMin = new Vector3(0f, 30f, 0f);
		start.angleMax = new Vector3(0f, 60f, 0f);
		go.SetActive(true);
		// Yaw must land between 30° and 60°. The extra 0.1° at each end absorbs float error from
		// reading euler angles back.
		Assert.InRange(go.transform.eulerAngles.y, 29.9f, 60.1f);
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
	{
		// Measures the whole vector distance, not each axis, and puts both vectors in the failure
		// message.
		Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);
	}

	static void RunUntil(Func<bool> done, float limit = 15f)
	{
		// Counts each step as 1/30 s and checks the condition before stepping, so a condition that
		// is already true takes no step. With the default limit of 15 it gives up after 450 steps.
		for (float t = 0f; !done(); t += 1f / 30f)
		{
			Assert.True(t < limit, "timed out");
			EngineHost.Step();
		}
	}

	// The material stand-in keeps texture offsets and scales with no getter (src never reads them).
	static Vector2 Tex(Material m, string table = "m_Offsets")
	{
		// Reads the material's private offset or scale dictionary by reflection. table selects
		// which one: m_Offsets by default, or m_Scales for tiling.
		var values = (Dictionary<string, Vector2>)typeof(Material).GetField(table, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
		// Throws if the renderer never set a _MainTex entry in that table.
		return values["_MainTex"];
	}

	[Fact]
	public void AnimationSpeed_SlowsItsClip()
	{
		var go = new GameObject("boss");
		Animation anim = go.AddComponent<Animation>();
		anim.AddClip("fly", 1f);
		var speed = go.AddComponent<AnimationSpeed>();
		speed.aniName = "fly";
		speed.speed = 0.5f;
		// Steps once so the component applies its speed before the clip starts.
		EngineHost.Step();
		anim.Play("fly");
		// A 1 s clip at speed 0.5 lasts 2 s, so it is still playing at 1.5 s and has ended by 2.1
		// s.
		EngineHost.Run(1.5f);
		Assert.True(anim.IsPlaying("fly"));
		EngineHost.Run(0.6f);
		Assert.False(anim.IsPlaying("fly"));
	}

	[Fact]
	public void AniSprites_PlaysEveryTileOnceThenDestroysItself()
	{
		var go = new GameObject("sheet");
		go.AddComponent<Renderer>();
		var sheet = go.AddComponent<aniSprites>();
		sheet._uvTieX = 4;
		sheet._uvTieY = 2;
		sheet._fps = 10;
		sheet.isloop = false;
		sheet.playTimes = 1;
		EngineHost.Step();
		Material m = go.renderer.material;
		// A 4×2 sheet gives each tile a quarter of the width and half of the height.
		Assert.Equal(new Vector2(0.25f, 0.5f), Tex(m, "m_Scales"));
		var tiles = new List<Vector2> { Tex(m) };
		// Records the offset each time it changes. The loop ends when the object destroys itself,
		// which the engine's null check reports, or after 10 tiles so a looping sheet cannot hang
		// the test.
		while (go != null && tiles.Count < 10)
		{
			EngineHost.Step();
			if (go != null && Tex(m) != tiles[tiles.Count - 1])
				tiles.Add(Tex(m));
		}
		// The expected order is the top row (y 0.5) left to right, then the bottom row (y 0).
		var sheetTiles = new List<Vector2>();
		foreach (float y in new[] { 0.5f, 0f })
			foreach (float x in new[] { 0f, 0.25f, 0.5f, 0.75f })
				sheetTiles.Add(new Vector2(x, y));
		Assert.Equal(sheetTiles, tiles);
		// Eight tiles at 10 fps take 0.8 s before the object is destroyed.
		Assert.InRange(Time.timeSinceLevelLoad, 0.79f, 0.9f);
	}

	[Fact]
	public void SmoothUVAni_ScrollsTheTextureBackwards()
	{
		var go = new GameObject("river");
		go.AddComponent<Renderer>();
		var uv = go.AddComponent<smoothUVAni>();
		uv.speed = 0.5f;
		uv.changeDirection = true;
		// Speed 0.5 with changeDirection set should move the y offset to -0.5 after one second,
		// while tiling stays at 1×1.
		EngineHost.Run(1f);
		Assert.Equal(Vector2.one, Tex(go.renderer.material, "m_Scales"));
		Near(-0.5f, Tex(go.renderer.material).y, 0.01f);
	}

	[Fact]
	public void RendererQueue_SetsTheDrawOrderOfTheSharedMaterial()
	{
		// Both renderers use one material, so a queue set through either one shows through the
		// other.
		var shared = new Material();
		var other = new GameObject("other").AddComponent<Renderer>();
		other.sharedMaterial = shared;
		var go = new GameObject("fx");
		go.SetActive(false);
		go.AddComponent<Renderer>().sharedMaterial = shared;
		// The queue is set before activation, so the component applies it when the object becomes
		// active.
		go.AddComponent<RendererQueue>().m_RenderQueue = 3100;
		go.SetActive(true);
		Assert.Equal(3100, other.sharedMaterial.renderQueue);
	}

	[Fact]
	public void ArrowBoss_HidesAtOnceThenFlickersWhenShownAndHidesAgain()
	{
		var go = new GameObject("arrow");
		go.AddComponent<Renderer>();
		var arrow = go.AddComponent<ArrowBoss>();
		// Adding the component registers the singleton and immediately deactivates its object.
		Assert.Same(arrow, ArrowBoss.Instance);
		Assert.False(go.activeSelf);
		arrow.FlickerTime = 1f;
		go.SetActive(true);
		float low = 1f, high = 0f;
		// Over 27 steps (0.9 s at the rate RunUntil counts) it records the lowest and highest
		// alpha. The flicker should swing between 80/255 and 225/255.
		for (int i = 0; i < 27; i++)
		{
			EngineHost.Step();
			low = Mathf.Min(low, go.renderer.material.color.a);
			high = Mathf.Max(high, go.renderer.material.color.a);
		}
		Near(80f / 255f, low, 0.01f);
		Near(225f / 255f, high, 0.01f);
		// The extra 0.2 s carries the run past FlickerTime of 1 s, after which the arrow hides
		// itself again.
		EngineHost.Run(0.2f);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void BossTip01_ShowsTheTilesAndShiftsTheirTextures()
	{
		var tips = new GameObject[4];
		for (int i = 0; i < tips.Length; i++)
		{
			tips[i] = new GameObject("tip" + i);
			tips[i].AddComponent<Renderer>();
		}
		Texture a = new Texture(), b = new Texture();
		var strip = new GameObject("strip").AddComponent<Boss_Tip_01>();
		strip.tips = tips;
		strip.intervaltime = 0.5f;
		strip.inervalnum = 2;
		strip.texture_01 = a;
		strip.texture_02 = b;
		Func<Texture[]> textures = () => tips.Select(t => t.renderer.material.mainTexture).ToArray();
		// After the first step the tiles alternate between the two textures by index and stay
		// hidden until eneble is set.
		EngineHost.Step();
		Assert.Equal(new[] { a, b, a, b }, textures());
		Assert.All(tips, t => Assert.False(t.activeSelf));
		strip.eneble = true;
		// One 0.5 s interval passes within 0.6 s. By then every tile is shown and each tile has
		// switched to the other texture.
		EngineHost.Run(0.6f);
		Assert.All(tips, t => Assert.True(t.activeSelf));
		Assert.Equal(new[] { b, a, b, a }, textures());
	}

	[Fact]
	public void FlameThrower_AimsTheEmitterAlongItsFacing()
	{
		var go = new GameObject("flame");
		go.SetActive(false);
		ParticleEmitter emitter = go.AddComponent<ParticleEmitter>();
		go.AddComponent<FlameThrower>().mBeeLineSpeed = 10f;
		go.SetActive(true);
		EngineHost.Step();
		// World velocity is the facing times mBeeLineSpeed. It is 10 on +z at first, and 10 on +x
		// after a 90° yaw.
		Near(new Vector3(0f, 0f, 10f), emitter.worldVelocity);
		go.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		EngineHost.Step();
		Near(new Vector3(10f, 0f, 0f), emitter.worldVelocity);
		go.transform.eulerAngles = new Vector3(30f, 0f, 0f);
		EngineHost.Step();
		// A 30° pitch tips forward down to (0, -sin 30°, cos 30°), which gives (0, -5, 8.66) at
		// speed 10.
		Near(new Vector3(0f, -5f, 8.66f), emitter.worldVelocity);
	}

	[Fact]
	public void GetFather_BoomExpand_HeightBtweenPoints_KeepToTheirAnchor()
	{
		var anchor = new GameObject("anchor");
		var fx = new GameObject("fx");
		fx.SetActive(false);
		fx.AddComponent<GetFather>().father = anchor;
		// The parent is assigned on activation, so father must be set before SetActive(true).
		fx.SetActive(true);
		Assert.Same(anchor.transform, fx.transform.parent);

		var boom = new GameObject("boom").AddComponent<BoomExpand>();
		boom.father = anchor;
		boom.Distance = 4f;
		var bar = new GameObject("bar");
		bar.transform.position = new Vector3(5f, 0f, 0f);
		var follow = bar.AddComponent<HeightBtweenPoints>();
		follow.TopPoint = anchor.transform;
		follow.bottom = true;
		EngineHost.Step();
		// The anchor moves after the first step, so the second step shows each component tracking
		// the new anchor position.
		anchor.transform.position = new Vector3(-2f, 6f, 10f);
		EngineHost.Step();
		// BoomExpand sits Distance behind the anchor on z, so z 10 becomes 6 and x and y match the
		// anchor.
		Near(new Vector3(-2f, 6f, 6f), boom.transform.position);
		// With bottom set, the bar takes only the anchor's height and keeps its own x and z.
		Near(new Vector3(5f, 6f, 0f), bar.transform.position);
	}

	[Fact]
	public void CameraControlRobin_And_PlayerLaserSpring_MoveSteadily()
	{
		var cam = new GameObject("cam").AddComponent<CameraControlRobin>();
		cam.transform.position = new Vector3(0f, 60f, 0f);
		cam.positionZ = -20f;
		cam.speed = 5f;
		var laser = new GameObject("laser").AddComponent<PlayerLaserSpring>();
		laser.angleSpeed = 90f;
		EngineHost.Run(1f);
		// The camera moves from z 0 towards positionZ -20 at 5 units/s, so it is at -15 after one
		// second. The 0.2 slack covers step rounding.
		Near(new Vector3(0f, 60f, -15f), cam.transform.position, 0.2f);
		// The laser spins on y at 90°/s, so one second gives a quarter turn.
		Near(90f, laser.transform.localEulerAngles.y, 1f);
	}

	[Fact]
	public void RotateAroundAnimation_SwingsForthThenBack()
	{
		var go = new GameObject("orbit");
		go.transform.position = new Vector3(1f, 0f, 0f);
		var swing = go.AddComponent<RotateAroundAnimation>();
		swing.RotateAxis = Vector3.up;
		swing.speed = 90f;
		swing.time = 3f;
		EngineHost.Run(1f);	// the first pass starts 2 s in: one second forward
		Near(new Vector3(0f, 0f, -1f), go.transform.position, 0.1f);
		// Two more seconds end on the far side at (0,0,1), half a turn back from (0,0,-1) at
		// 90°/s.
		EngineHost.Run(2f);
		Near(new Vector3(0f, 0f, 1f), go.transform.position, 0.15f);
	}

	[Fact]
	public void SetPositionAndRotation_OffsetsOneRandomGroupAtAwake()
	{
		var a = new GameObject("a");
		var b = new GameObject("b");
		a.transform.position = new Vector3(1f, 0f, 0f);
		b.transform.position = new Vector3(-1f, 0f, 0f);
		var shell = new GameObject("shell");
		shell.SetActive(false);
		// The shell stays inactive while its two groups are filled, so the random pick at
		// activation sees both groups.
		var set = shell.AddComponent<SetPositionAndRotation>();
		foreach (GameObject body in new[] { a, b })
		{
			var group = new BodysForRandom();
			group.bodys.Add(new BodyStatusScrap { mBody = body, position = new Vector3(0f, 0f, 2f), rotation = new Vector3(0f, 45f, 0f) });
			set.RandomStatus.Add(group);
		}
		shell.SetActive(true);
		// Either group may be chosen. The moved body is found by its z having grown, and each body
		// gets its own expected x.
		GameObject moved = a.transform.position.z > 1f ? a : b, still = moved == a ? b : a;
		// The group's position is added to the body's start position, while the rotation is set as
		// a 45° yaw.
		Near(new Vector3(moved == a ? 1f : -1f, 0f, 2f), moved.transform.position);
		Near(45f, moved.transform.eulerAngles.y, 0.1f);
		Assert.Equal(0f, still.transform.position.z);
		Assert.Equal(0f, still.transform.eulerAngles.y);
	}

	[Fact]
	public void ModelUIAnchor_And_WarningSpriteStretch_FitTheScreen()
	{
		// Portrait 960×1600. Against suitableUI_width 480 the model scales by 960 / 480 = 2.
		EngineHost.SetScreen(960, 1600);
		var model = new GameObject("model");
		model.transform.localScale = new Vector3(1f, 2f, 1f);
		model.AddComponent<ModelUIAnchor>().suitableUI_width = 480f;
		var warning = new GameObject("warning").AddComponent<WarningSpriteStretch>();
		EngineHost.Step();
		// (1,2,1) doubled gives (2,4,2), with all three axes scaled.
		Near(new Vector3(2f, 4f, 2f), model.transform.localScale, 0.001f);
		// The warning sprite is stretched on x only, to 1.07 at this screen size.
		Near(new Vector3(1.07f, 1f, 1f), warning.transform.localScale, 0.001f);
	}

	[Fact]
	public void ParticleEmit_SpawnsItsSmokeFromThePool_TimeToSpoolReturnsIt()
	{
		var prefabs = new GameObject("Prefabs");
		// The prefab root is kept inactive so its parts stay templates and never run.
		prefabs.SetActive(false);
		var smoke = LevelScene.Part<ParticleSystem>("Smoke", prefabs);
		var life = smoke.gameObject.AddComponent<TimeToSpool>();
		life.lifeTime = 1f;
		life.toSpool = true;
		var rocketPrefab = LevelScene.Part<ParticleEmit>("Rocket", prefabs);
		rocketPrefab.sfx = smoke;
		rocketPrefab.AddPosition = new Vector3(0f, 0f, -1f);

		// Spawns the rocket from the pool at x 2. Its smoke is then drawn from the same pool.
		GameObject rocket = SystemControl.GetObject(rocketPrefab.gameObject, new Vector3(2f, 0f, 0f), Quaternion.identity);
		ParticleEmit emit = rocket.GetComponent<ParticleEmit>();
		emit.CreatYanwu();
		ParticleSystem fx = emit.sfxObject;
		Assert.True(SystemControl.GamePool.IsSpawned(fx.transform));
		rocket.transform.position = new Vector3(2f, 0f, 5f);
		EngineHost.Step();
		// The smoke follows the rocket plus AddPosition, so z 5 - 1 = 4.
		Near(new Vector3(2f, 0f, 4f), fx.transform.position);

		fx.loop = false;	// as SystemControl does when the rocket dies
		fx.transform.localScale = new Vector3(3f, 3f, 3f);
		// After lifeTime of 1 s, TimeToSpool deactivates the smoke and returns it to the pool.
		EngineHost.Run(1f);
		Assert.False(fx.gameObject.activeSelf);
		Assert.False(SystemControl.GamePool.IsSpawned(fx.transform));

		// The second request reuses the pooled instance. It must come back looping and at unit
		// scale, undoing what happened before it was returned.
		emit.CreatYanwu();
		Assert.Same(fx, emit.sfxObject);
		Assert.True(fx.gameObject.activeSelf);
		Assert.True(fx.loop);
		Assert.Equal(Vector3.one, fx.transform.localScale);
		// The reused smoke is returned again after its lifetime, even though loop is on this time.
		EngineHost.Run(1.1f);
		Assert.False(fx.gameObject.activeSelf);
	}

	[Fact]
	public void EnemyCaption_TweenEventAbout_And_ComboCounter_DrawComb()
	{
		// maxLianji is cleared during load so the combo record starts at 0.
		LevelScene s = LevelScene.Load("Level_01_Easy", scene => DataConfigs.maxLianji = 0);
		s.Enter();
		TriggerPoint point = s.AddEnemies(new Vector3(0f, 0f, 15f));
		point.about = "Here they come";
		point.aboutScale = new Vector3(2f, 2f, 2f);
		point.ShowTime = 1.5f;
		// The trigger point spawns one enemy when the level reaches it. Its caption text, scale
		// and fade duration come from the point.
		RunUntil(() => s.System.Enemys.Count == 1);
		TweenEventAbout caption = s.UI.panel.GetComponentInChildren<TweenEventAbout>();
		Assert.Equal("Here they come", caption.label.text);
		Assert.Equal(new Vector3(2f, 2f, 2f), caption.transform.localScale);
		TweenAlpha fade = caption.GetComponent<TweenAlpha>();
		Assert.Equal(1.5f, fade.duration);
		Assert.True(fade.enabled);

		// The kill counts a combo of 1, which stays hidden; nine more reach 10 and carry a digit.
		DrawComb comb = s.UI.m_DrawComb;
		RunUntil(() => s.System.Enemys.Count == 0);
		Assert.Equal(1, comb.m_DrawNum);
		// A panel alpha of 0 shows the combo panel is hidden at 1.
		Assert.Equal(0f, comb.m_Panel.alpha);
		for (int i = 0; i < 9; i++)
			GameUIControl.DrawScoreMultipleLabel(100, Vector3.zero, Color.white, false);
		// Lists the digit sprites from right to left, leaving out the kill sprite.
		Func<UISprite[]> digits = () => comb.GetComponentsInChildren<UISprite>().Where(d => d != comb.m_MiaoShaSprite)
			.OrderByDescending(d => d.transform.localPosition.x).ToArray();
		UISprite[] shown = digits();
		Assert.Equal(new[] { "0", "1" }, shown.Select(d => d.spriteName));
		// The tens digit sits exactly one sprite width left of the units digit.
		Assert.Equal(shown[0].transform.localPosition.x - shown[0].width, shown[1].transform.localPosition.x);
		Assert.Equal(1f, comb.m_Panel.alpha);
		Assert.Equal(10, DataConfigs.maxLianji);
		Assert.Equal("susha", comb.m_MiaoShaSprite.spriteName);

		// A zero score ends the combo, which removes the digits and hides the panel. The best
		// combo stays at 10.
		GameUIControl.DrawScoreMultipleLabel(0, Vector3.zero, Color.white, false);
		Assert.Empty(digits());
		Assert.Equal(0f, comb.m_Panel.alpha);
		Assert.Equal(10, DataConfigs.maxLianji);
	}

	[Fact]
	public void BackGround_ChainsItsBlocksAndRepeatsTheLastOnceItsLoopsAreUsed()
	{
		BackGroundUpdate bg = null;
		LevelScene s = LevelScene.Load("Level_01_Easy", scene =>
		{
			// Two blocks of height 10, each used for one loop, are added before the scene starts.
			bg = LevelScene.Part<BackGroundUpdate>("BackGround", scene.Root);
			for (int i = 0; i < 2; i++)
			{
				BackGroundBlock block = new BackGroundBlock();
				block.mapBlock = LevelScene.Part("Block" + i, scene.Prefabs);
				block.Height = 10f;
				block.loopCount = 1;
				bg.BgBlocks.Add(block);
			}
		});
		s.Enter();
		EngineHost.Run(5f);
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception"));
		List<BackGroundBlock> blocks = bg.CurrentBgBlocks;
		Assert.True(blocks.Count > 4);
		// Clones carry a suffix after the prefab name, so only the first six characters are
		// compared. Once both loops are used, the last block keeps repeating.
		Assert.Equal("Block1", blocks[blocks.Count - 1].Block.name.Substring(0, 6));
		// Each new block is placed one block height (10) beyond the previous one on z.
		Near(blocks[blocks.Count - 2].Block.transform.position.z + 10f, blocks[blocks.Count - 1].Block.transform.position.z, 0.01f);
	}

	[Fact]
	public void HUDDebug_ShowsItsFirstReadingAndRemovesItself()
	{
		LevelScene s = LevelScene.Load();
		s.Enter();
		HUDDebug hud = LevelScene.Part<HUDDebug>("HUD", s.UI.gameObject);
		hud.fps = LevelScene.Part<GUIText>("FPS", s.UI.gameObject).gameObject;
		GUIText distance = LevelScene.Part<GUIText>("Distance", s.UI.gameObject);
		hud.distance = distance.gameObject;
		EngineHost.Step();
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception"));
		// After one step the distance readout ends in " M" and the component has destroyed itself,
		// which the engine's null check shows.
		Assert.EndsWith(" M", distance.text);
		Assert.True(hud == null);
	}

	[Fact]
	public void RedWarningManager_PulsesWhileThePlayerIsLow()
	{
		RedWarningManager red = null;
		LevelScene s = LevelScene.Load("Level_01_Easy", scene =>
		{
			red = LevelScene.Part<RedWarningManager>("RedWarning", scene.UI.gameObject);
			red.RedWarnings = new[] { LevelScene.Part<UISprite>("Left", red.gameObject), LevelScene.Part<UISprite>("Right", red.gameObject) };
			red.PlayerHpValueThreshold = 50f;
		});
		s.Enter();
		UISprite left = red.RedWarnings[0];
		Assert.False(left.gameObject.activeSelf);
		// 40 is below the threshold of 50, so both warnings show and pulse.
		s.PlayerControl.HealthPoint = 40f;
		float peak = 0f;
		for (int i = 0; i < 30; i++)
		{
			EngineHost.Step();
			peak = Mathf.Max(peak, left.color.a);
		}
		Assert.All(red.RedWarnings, w => Assert.True(w.gameObject.activeSelf));
		// Within 30 steps the alpha reaches full 1, then is caught mid-pulse, with both sides in
		// step.
		Assert.Equal(1f, peak);
		Assert.InRange(left.color.a, 0.01f, 0.99f);
		Assert.Equal(left.color.a, red.RedWarnings[1].color.a);
		// Full health hides both warnings within one step.
		s.PlayerControl.HealthPoint = s.PlayerControl.PlayerMaxHp;
		EngineHost.Step();
		Assert.All(red.RedWarnings, w => Assert.False(w.gameObject.activeSelf));
	}

	[Fact]
	public void ScaleForScreen_EnlargesItsBodiesStopsThePlayerAndUndoesPauses()
	{
		// The screen is set during load, so ScaleForScreen reads 720×1200 when it starts.
		LevelScene s = LevelScene.Load("Level_01_Easy", scene => EngineHost.SetScreen(720, 1200));
		s.Enter();
		InputControl input = s.Player.GetComponent<InputControl>();
		Assert.True(input.canMove);
		var body = new GameObject("body");
		body.transform.localScale = new Vector3(1f, 2f, 1f);
		var fit = LevelScene.Part<ScaleForScreen>("Guide", s.UI.gameObject);
		fit.scaleBody.Add(body);
		fit.scaleX = fit.scaleY = true;
		EngineHost.Step();
		// x and y are both scaled by 1.5 and z is untouched: (1,2,1) becomes (1.5,3,1).
		Near(new Vector3(1.5f, 3f, 1f), body.transform.localScale, 0.001f);
		Assert.False(input.canMove);

		// The next step undoes the pause, restoring time scale, hiding the pause UI and giving
		// input back.
		s.UI.GamePause();
		Assert.Equal(0f, Time.timeScale);
		EngineHost.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(s.UI.PauseUI.activeSelf);
		Assert.True(input.canMove);
	}

	[Fact]
	public void SmoothFollow_SweepsInBehindThePlayerThenHandsOverToTheSceneCamera()
	{
		SmoothFollow follow = null;
		GameObject intro = null;
		LevelScene s = LevelScene.Load("Level_01_Easy", scene =>
		{
			// Slows the level's fly-in so it is still running when the camera sweep ends.
			scene.System.animation["enter"].speed = 0.05f;	// the level's fly-in outlasts the sweep
			scene.SceneCameraPrefab.transform.eulerAngles = new Vector3(60f, 0f, 0f);
			GameObject p = scene.PlayerPrefab;
			// Two curve animations are added to the player prefab next to its smoke trail and
			// flare emitters.
			p.AddComponent<NcCurveAnimation>();
			p.AddComponent<NcCurveAnimation>();
			PlayerControl pc = p.GetComponent<PlayerControl>();
			pc.smokes = new[] { LevelScene.Part<TrailRenderer>("Smoke", p) };
			pc.flaringback_big = new[] { LevelScene.Part<ParticleEmitter>("FlareBig", p) };
			pc.flaringback_small = new[] { LevelScene.Part<ParticleEmitter>("FlareSmall", p) };
			intro = LevelScene.Part("EnterScence", scene.Root);
			follow = LevelScene.Part<SmoothFollow>("IntroCamera", scene.Root);
			follow.EnterScence = intro;
			follow.distance = 20f;
			follow.finaldistance = 10f;
			follow.height = 2f;
			follow.finalheight = 70f;
			follow.heightDamping = 2f;
			follow.rotationDamping = 2f;
		});
		EngineHost.Step();
		Camera sceneCam = s.System.CameraScence;
		PlayerControl player = s.PlayerControl;
		// The intro camera starts far behind the level while the scene camera is off and the
		// flares are enlarged.
		Assert.Equal(new Vector3(0f, 8f, -215f), follow.transform.position);
		Assert.False(sceneCam.gameObject.activeSelf);
		Assert.Equal(3f, player.flaringback_big[0].minSize);
		Assert.Equal(-1.5f, player.flaringback_small[0].localVelocity.z);

		EngineHost.Run(2f);
		// After two seconds the camera is parented to the player and faces it.
		Assert.Same(player.transform, follow.transform.parent);
		Vector3 toPlayer = player.transform.position - follow.transform.position;
		Near(toPlayer.normalized, follow.transform.forward, 0.01f);

		// The sweep ends when the follow component disables itself. Its camera then matches the
		// scene camera, and the player sits centred at one third of the screen height.
		RunUntil(() => !follow.enabled);
		Assert.Equal(GameState.EnterScence, s.System.CurrentState);
		Near(sceneCam.transform.position, follow.transform.position);
		Vector3 onScreen = sceneCam.WorldToScreenPoint(player.transform.position);
		Near(new Vector3(LevelScene.Width / 2, LevelScene.Height / 3, onScreen.z), onScreen, 1f);
		Assert.True(sceneCam.gameObject.activeSelf);
		// Both cameras' culling masks and the main camera's depth-only clear are pinned to exact
		// values.
		Assert.Equal(106752, sceneCam.cullingMask);
		Assert.Equal(28161, s.MainCamera.cullingMask);
		Assert.Equal(CameraClearFlags.Depth, s.MainCamera.clearFlags);
		// The flares return to their normal sizes once the sweep has ended.
		Assert.Equal(1.5f, player.flaringback_big[0].minSize);
		Assert.Equal(-0.5f, player.flaringback_small[0].localVelocity.z);
		Assert.Equal(CameraState.Entace, sceneCam.GetComponent<CameraControl>().CurrentState);
		EngineHost.Step();
		// The intro object is destroyed on the step after the handover.
		Assert.True(intro == null);
		EngineHost.Run(1.6f);
		// By 1.6 s later the player's smoke trail time has been brought to 0.
		Assert.Equal(0f, player.smokes[0].time, 2);
	}
}
