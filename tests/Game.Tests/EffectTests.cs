using UnityEngine;
using Xunit;

// Job 38: the visual behaviours that need only the engine, run through the engine loop.
public class EffectTests : GameTest
{
	static void Near(float expected, float actual, float tolerance = 0.05f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	[Fact]
	public void RotationSelf_TurnsAtItsSpeedAfterTheDelay()
	{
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
		orbit.transform.position = new Vector3(1f, 0f, 0f);
		orbit.RotateAroundBy = centre;
		orbit.RotateAxis = Vector3.up;
		orbit.speed = 90f;
		orbit.Angle = 1f;
		EngineHost.Run(1f);
		Vector3 p = orbit.transform.position;
		Near(0f, p.x, 0.1f);
		Near(-1f, p.z, 0.1f);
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
		EngineHost.Step();
		EngineHost.Run(0.5f);
		Assert.InRange(go.transform.localScale.x, 1.5f, 2.5f);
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
		filter.mesh.vertices = new Vector3[3];
		var changer = go.AddComponent<ColorChanger>();
		changer.speed = 1f;
		EngineHost.Run(1f);
		Color[] colors = filter.mesh.colors;
		Assert.Equal(3, colors.Length);
		Near(Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f)), colors[2].a, 0.01f);
	}

	[Fact]
	public void RandomAngleStart_PicksAnAngleInItsRangeWhenEnabled()
	{
		var go = new GameObject("debris");
		go.SetActive(false);
		var start = go.AddComponent<RandomAngleStart>();
		start.angleMin = new Vector3(0f, 30f, 0f);
		start.angleMax = new Vector3(0f, 60f, 0f);
		go.SetActive(true);
		Assert.InRange(go.transform.eulerAngles.y, 29.9f, 60.1f);
	}
}
