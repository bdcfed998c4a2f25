/*
 * Tests scene objects in a running level: wheel placement, rotation and skid marks, the random
 * animation on props, skid mark cleanup and the FPS display. Each test reaches a level through the
 * GameTest helpers, drives or waits through the host, and then inspects the engine's object list
 * directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScenePropsTests : GameTest
{
	/// <summary>
	/// Returns null when no object has the name, which lets the FPS test check that the display is
	/// absent.
	/// </summary>
	static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

	static int SkidMarks => Engine.Objects.Count(o => o.name == "SkidMark(Clone)");

	[Fact]
	public void WheelsSitOnTheGroundTurnWithRpmAndSteerAndLeaveSkidMarks()
	{
		ToLevel(1);
		Host.Do("drive 10 20 3");
		var wheel = Find("FrontLeft").GetComponent<WheelAlignment_Script>();
		// 10 / (2π·0.5)·60·6/60 is about 19.099, which is the 19.1 x rotation seen on both wheels.
		// The front wheel also shows the drive's second argument as 20.0 of y rotation.
		Assert.Equal(10 / (2 * System.MathF.PI * 0.5f) * 60 * 6 / 60, wheel.RotationValue, 3);
		Host.Do("wait 0.0167");
		var scene = Host.Do("show");
		Assert.Contains("FrontLeft active=True position=(-0.80, 0.50, 1.30) rotation=(19.1, 20.0, 0.0)", scene);
		Assert.Contains("RearLeft active=True position=(-0.80, 0.50, -1.30) rotation=(19.1, 0.0, 0.0)", scene);
		Assert.Contains("SkidMark(Clone) active=True position=(-0.80, 0.00, 1.30)", scene);
		Assert.Equal(8, SkidMarks);
	}

	[Theory]
	[InlineData(0.6f, 0.5f, 3f, 4)]
	[InlineData(2f, 1.7f, 3f, 0)]
	[InlineData(0.6f, 0.5f, 2f, 0)]
	[InlineData(0.6f, 0.5f, -2.5f, 4)]
	public void WheelHangsOffTheGroundAndSkidsOnlyOnItOverTwoSlip(float colliderHeight, float wheelHeight, float slip, int marks)
	{
		ToLevel(1);
		foreach (var collider in Engine.Objects.Where(o => o.name.EndsWith("Collider") && o.GetComponent<WheelCollider>() != null))
			collider.transform.position = new Vector3(collider.transform.position.x, colliderHeight, collider.transform.position.z);
		Host.Do($"drive 10 0 {slip}");
		Assert.Equal(wheelHeight, Find("FrontLeft").transform.position.y, 4);
		Assert.Equal(marks, SkidMarks);
	}

	[Fact]
	public void PropsPlayARandomClipAtARandomSpeedInRange()
	{
		var clips = new System.Collections.Generic.HashSet<string>();
		Start();
		for (int run = 0; run < 30; run++)
		{
			// Restarting the level rerolls the clip and speed on every run. Over 30 runs all three
			// spectator clips must appear, and the flag's speed must never stay at exactly 1.
			Engine.Start(1);
			Engine.Frame();
			var spectator = Find("Spectator").GetComponent<Animation>();
			var flag = Find("Flag").GetComponent<Animation>();
			clips.Add(spectator.playing);
			Assert.InRange(spectator[spectator.playing].speed, 0.7f, 1.5f);
			Assert.Equal("Wave", flag.playing);
			Assert.InRange(flag["Wave"].speed, 0.7f, 1.5f);
			Assert.NotEqual(1f, flag["Wave"].speed);
		}
		Assert.Equal(new[] { "Cheer", "Clap", "Jump" }, clips.OrderBy(c => c));
	}

	[Fact]
	public void SkidMarkIsGoneItsDestroyTimeLater()
	{
		ToLevel(1);
		Host.Do("drive 10 0 3");
		Host.Do("drive 10 0 0");
		// The 4 marks are still present at 4.9 seconds and all gone by 5.05 seconds.
		Host.Do("wait 4.9");
		Assert.Equal(4, SkidMarks);
		Host.Do("wait 0.15");
		Assert.Equal(0, SkidMarks);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FpsTextUpdatesEachSecondAndGoesWithItsScript(bool disable)
	{
		ToLevel(1);
		Host.Do("wait 1");
		Assert.Null(Find("FPS Display"));
		Host.Do("wait 0.1");
		Assert.Matches(@"^\d+\.\dms \d+\.\d\dFPS$", Find("FPS Display").GetComponent<GUIText>().text);
		Host.Do("wait 1");
		// A steady 60 FPS gives 1000/60 ≈ 16.7 ms per frame.
		Assert.Equal("16.7ms 60.00FPS", Find("FPS Display").GetComponent<GUIText>().text);
		if (disable)
			Find("FpsCounter").SetActive(false);
		else
			Host.Do("click 1150 30");
		// The display goes away either when its object is deactivated or after two UI clicks.
		Host.Do(disable ? "wait 0.1" : "click 470 420");
		Assert.Null(Find("FPS Display"));
	}
}
