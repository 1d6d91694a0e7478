/*
 * Tests UI layout, tween and effect behaviours built on NGUI, iTween and FX Maker components. Each
 * test builds bare GameObjects and sets fields through TweenTest.Add, so they are in place before
 * the components start. It then steps EngineHost and checks positions, alphas, sizes and text.
 * Near compares time-driven floats within a tolerance.
 */
using System;
using UnityEngine;
using Xunit;

// The visual and layout behaviours that need NGUI, iTween or FX Maker, run through the engine loop.
public abstract class TweenTest : GameTest
{
	protected static void Near(float expected, float actual, float tolerance = 0.05f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	// As a scene loads: the inspector fields are set before Awake/OnEnable.
	protected static T Add<T>(GameObject go, Action<T> fields) where T : MonoBehaviour
	{
		// Adding the component to an inactive object defers its Awake and OnEnable until
		// SetActive(true). The object is left active afterwards whatever its state before.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		fields(c);
		go.SetActive(true);
		return c;
	}
}

public class TweenNguiTests : TweenTest
{
	[Fact]
	public void AutoPlayTween_ReplaysTheTweenWhenTheSpriteChanges()
	{
		var go = new GameObject("icon");
		var sprite = go.AddComponent<UISprite>();
		sprite.spriteName = "plane1";
		var fade = go.AddComponent<TweenAlpha>();
		fade.from = 0f;
		fade.to = 1f;
		Add<AutoPlayTween>(go, a => { a.Tween = fade; a.Sprite = sprite; });
		// The fade starts at once from alpha 0.
		Assert.Equal(0f, sprite.alpha);
		EngineHost.Run(1.2f);
		Assert.Equal(1f, sprite.alpha);
		// After about 1 s the fade reaches 1 and switches itself off.
		Assert.False(fade.enabled);

		// A new sprite name re-enables the fade on the next frame and restarts it from near 0.
		sprite.spriteName = "plane2";
		EngineHost.Step();
		Assert.True(fade.enabled);
		Assert.InRange(sprite.alpha, 0f, 0.1f);
		EngineHost.Run(1.2f);
		Assert.Equal(1f, sprite.alpha);
	}

	[Fact]
	public void PlayTween_FadesTheLabelOutAndRewindsWhenDisabled()
	{
		var go = new GameObject("tip");
		var label = go.AddComponent<UILabel>();
		var fade = go.AddComponent<TweenAlpha>();
		Add<PlayTween>(go, p => { p.LabelTween = fade; p.label = label; });
		Assert.Equal(1f, label.alpha);
		EngineHost.Run(0.5f);
		// The label fades from 1 to 0 over about 1 s, so it is near 0.5 halfway through. It stays
		// enabled at 0.
		Near(0.5f, label.alpha, 0.05f);
		EngineHost.Run(0.6f);
		Assert.Equal(0f, label.alpha);
		Assert.True(label.enabled);

		go.SetActive(false);
		// Deactivating rewinds the alpha to 1.
		Assert.Equal(1f, label.alpha);
	}

	[Fact]
	public void AutoHide_HidesItsObjectsAndRestoresTheirStates()
	{
		var shown = new GameObject("shown");
		var hidden = new GameObject("hidden");
		hidden.SetActive(false);
		var hide = Add<AutoHide>(new GameObject("window"), h => h.Objects = new[] { shown, hidden });
		// Both objects are hidden while AutoHide is enabled.
		Assert.False(shown.activeSelf);
		Assert.False(hidden.activeSelf);

		hide.enabled = false;
		// Disabling AutoHide restores each object's earlier state: shown comes back and hidden
		// stays off.
		Assert.True(shown.activeSelf);
		Assert.False(hidden.activeSelf);
	}

	[Fact]
	public void AutoSetScrollHeight_ClipFollowsTopUntilAutoSetFixesIt()
	{
		var top = new GameObject("top");
		top.transform.position = new Vector3(0f, 200f, 0f);
		var scroll = new GameObject("ItemScroll");
		var panel = scroll.AddComponent<UIPanel>();
		panel.clipRange = new Vector4(0f, 0f, 400f, 300f);
		var scrollHeight = Add<AutoSetScrollHeight>(scroll, a => { a.panel = panel; a.Top = top; a.StartPos = new Vector3(0f, -100f, 0f); });
		EngineHost.Step();
		// The scroll object moves to Top's world y of 200.
		Assert.Equal(200f, scroll.transform.position.y);
		// 480x800: 10 * 480 / 800 = 6.
		Assert.Equal(new Vector4(0f, -141f, 400f, 270f), panel.clipRange);

		// What MainUIManager.ShowItemScroll does: 466*480/800 - 20*480/800 = 279 - 12; 53*480/800 = 31.
		scrollHeight.AutoSet();
		scrollHeight.enabled = false;
		EngineHost.Step();
		Assert.Equal(new Vector4(0f, -139.5f, 400f, 267f), panel.clipRange);
		Assert.Equal(298f, scroll.transform.localPosition.y);
	}

	[Fact]
	public void AutoSetMiddleFrameHeight_SizesTheFrameToTheScreen()
	{
		var frame = new GameObject("middle").AddComponent<UISprite>();
		var bottom = new GameObject("bottom");
		bottom.transform.localPosition = new Vector3(7f, 0f, 0f);
		EngineHost.SetScreen(720, 1280);
		Add<AutoSetMiddleFrameHeight>(new GameObject("frame"), a => { a.sprite = frame; a.Bottom = bottom; });
		EngineHost.Step();
		// On a 720x1280 screen the frame is sized to 553, and Bottom moves to y −497 while keeping
		// its x of 7.
		Assert.Equal(553, frame.height);
		Assert.Equal(new Vector3(7f, -497f, 0f), bottom.transform.localPosition);
	}

	[Fact]
	public void AutoWidgetPosition_CentresAndScalesToThePanelAfterADelay()
	{
		var list = new GameObject("list");
		list.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 480f, 450f);
		var top = new GameObject("top");
		top.transform.position = new Vector3(0f, 100f, 0f);
		var bottom = new GameObject("bottom");
		bottom.transform.position = new Vector3(0f, -300f, 0f);
		var item = new GameObject("item");
		item.transform.parent = list.transform;
		item.transform.position = new Vector3(5f, 40f, 0f);
		Add<AutoWidgetPosition>(item, a => { a.Top = top.transform; a.Bottom = bottom.transform; });
		EngineHost.Step();
		// Nothing moves on the first frame; the placement happens after a delay.
		Assert.Equal(40f, item.transform.position.y);
		EngineHost.Run(0.2f);
		// The y of −100 is the midpoint of Top at 100 and Bottom at −300. The x of 5 is kept.
		Assert.Equal(new Vector3(5f, -100f, 0f), item.transform.position);
		Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), item.transform.localScale);
	}

	[Fact]
	public void CenterInBackground_KeepsDiamondAndLabelSymmetricAsTheLabelGrows()
	{
		var bg = new GameObject("bg").AddComponent<UISprite>();
		var diamond = new GameObject("diamond").AddComponent<UISprite>();
		diamond.width = 40;
		diamond.transform.localPosition = new Vector3(0f, 3f, 0f);
		var label = new GameObject("gold").AddComponent<UILabel>();
		label.width = 100;
		Add<CenterInBackground>(new GameObject("wealth"), c => { c.m_BackgroundSprite = bg; c.m_Label = label; c.m_DiamondSprite = diamond; c.m_IntervalDistance = 20f; });
		EngineHost.Step();
		// Widths 40 + 20 + 100 = 160 place the diamond at −80 and the label at 80. The diamond
		// keeps its y of 3.
		Assert.Equal(new Vector3(-80f, 3f, 0f), diamond.transform.localPosition);
		Assert.Equal(80f, label.transform.localPosition.x);

		label.width = 140;
		EngineHost.Step();
		// With the label at 140, 40 + 20 + 140 = 200 spreads them to −100 and 100.
		Assert.Equal(-100f, diamond.transform.localPosition.x);
		Assert.Equal(100f, label.transform.localPosition.x);
	}
}

public class TweenITweenFxTests : TweenTest
{
	[Fact]
	public void MoveAlongPath_LoopsAlongItsNamedPathFacingAhead()
	{
		var go = new GameObject("plane");
		// The path is filled while the object is inactive, so moveAlongPath sees the named path
		// and its nodes when it starts.
		go.SetActive(false);
		var path = go.AddComponent<iTweenPath>();
		path.pathName = "enemyPath";
		path.nodes.Add(Vector3.zero);
		path.nodes.Add(new Vector3(10f, 0f, 0f));
		go.AddComponent<moveAlongPath>().speed = 2f;
		go.SetActive(true);
		EngineHost.Step();
		EngineHost.Run(1f);
		Near(5f, go.transform.position.x, 0.3f);
		// Moving along +x, the plane faces 90° about y.
		Near(90f, go.transform.eulerAngles.y, 0.5f);
		EngineHost.Run(1.5f);
		// By 2.5 s the plane has turned back along the path, with x near 2.5.
		Near(2.5f, go.transform.position.x, 0.3f);
	}

	[Fact]
	public void ShakeSelf_ShakesAfterItsDelayThenSettlesAndSwitchesOff()
	{
		var go = new GameObject("screen");
		Vector3 home = new Vector3(1f, 2f, 3f);
		go.transform.localPosition = home;
		var shake = Add<ShakeSelf>(go, s => { s.delayTime = 0.5f; s.shakeTime = 0.5f; s.shakeRange = new Vector3(1f, 1f, 0f); });
		EngineHost.Run(0.4f);
		Assert.True(shake.enabled);
		// During the 0.5 s delay the object stays at home.
		Assert.Equal(home, go.transform.localPosition);
		EngineHost.Run(0.3f);
		// Once the shake starts, the component switches itself off while the object is still
		// displaced. A range of 0 on z keeps z at 3.
		Assert.False(shake.enabled);
		Assert.NotEqual(home, go.transform.localPosition);
		Assert.Equal(3f, go.transform.localPosition.z);
		EngineHost.Run(0.6f);
		Assert.Equal(home, go.transform.localPosition);
		// By 1.3 s the object is home and the iTween component is gone.
		Assert.Null(go.GetComponent<iTween>());
	}

	[Fact]
	public void PersentAnimation_CountsTheLabelUpToTheScore()
	{
		var label = new GameObject("percent").AddComponent<UILabel>();
		var anim = Add<PersentAnimation>(new GameObject("result"), p => { p.ScoreLabel = label; p.Score = 80; p.TimeCost = 1f; });
		EngineHost.Step();
		anim.UpdateScore();
		EngineHost.Run(0.5f);
		// Counting to 80 over 1 s shows "40%" at 0.5 s.
		Assert.Equal("40%", label.text);
		EngineHost.Run(0.6f);
		Assert.Equal("80%", label.text);
	}

	[Fact]
	public void Bossl_DrawNewLineLaysTheTiledBeamBetweenItsEnds()
	{
		var line = new GameObject("beam").AddComponent<NcUvAnimation>();
		var boss = Add<bossl>(new GameObject("boss"), b => { b.line = line; b.intervaldistance = 2f; b.speed = 5f; b.endpos = new Vector3(3f, 0f, 4f); });
		EngineHost.Step();
		// The beam stays inactive until DrawNewLine.
		Assert.False(line.gameObject.activeSelf);

		boss.DrawNewLine();
		Assert.True(line.gameObject.activeSelf);
		// From the origin to the end (3, 0, 4), the beam sits at the midpoint (1.5, 0, 2) and
		// faces atan2(3, 4), about 36.87° about y.
		Assert.Equal(new Vector3(1.5f, 0f, 2f), line.transform.position);
		Near(36.87f, line.transform.eulerAngles.y, 0.01f);
		Assert.Equal(2f, line.m_fTilingY);
		// A speed of 5 along the unit direction (0.6, 0, 0.8) gives the velocity (3, 0, 4).
		Near(3f, boss.speed3.x, 0.001f);
		Near(4f, boss.speed3.z, 0.001f);
	}
}
