/*
 * Loads two debug prefabs, steps them frame by frame and checks the transform each one drives: a
 * scale tween pulsed by Space, and a camera that orbits and follows a target. Start instantiates
 * the named prefab and steps once so its start-up code has run before the test acts. Near treats
 * vectors within 0.05 as equal.
 */
using UnityEngine;
using Xunit;

public class DebugSceneTests : GameTest
{
	static Transform Start(string scene)
	{
		var go = (GameObject)Object.Instantiate(Resources.Load<GameObject>(scene));
		Engine.Step();
		return go.transform;
	}

	static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 0.05f; }

	[Fact]
	public void SpacePulsesTheScaleToAboutOneAndAHalfAndBackToOneOnce()
	{
		var t = Start("TestTween");
		float max = 1;
		Engine.PressKey(KeyCode.Space);
		for (int i = 0; i < 7; i++)
		{
			// A second Space in mid-pulse does not start another pulse, so the peak stays at or
			// below 1.5 and the scale ends at exactly one.
			if (i == 3) Engine.PressKey(KeyCode.Space);
			Engine.Step();
			max = System.Math.Max(max, t.localScale.x);
		}
		Assert.InRange(max, 1.45f, 1.5f);
		Assert.Equal(Vector3.one, t.localScale);
		Assert.Equal(1f, t.localScale.x);
	}

	[Fact]
	public void TheCameraStandsOffTheTargetLooksAtItAndFollows()
	{
		var root = Start("CameraScriptForDebug");
		Transform camera = root.Find("Camera"), target = root.Find("Target");
		// 16 units away, 48 degrees up, azimuth 160 (the far side in z), then one unit higher and one nearer
		var azimuth = new Vector3(Mathf.Sin(160 * Mathf.Deg2Rad), 0, Mathf.Cos(160 * Mathf.Deg2Rad));
		// The offset uses radius 16 and pitch 48 degrees: 16·cos48 ≈ 10.7 horizontally against the
		// azimuth, and 16·sin48 ≈ 11.9 upward.
		var away = -azimuth * (16 * Mathf.Cos(48 * Mathf.Deg2Rad)) + Vector3.up * (16 * Mathf.Sin(48 * Mathf.Deg2Rad));
		foreach (var move in new[] { Vector3.zero, new Vector3(-6, 2, 5) })
		{
			target.position += move;
			Engine.Step();
			Assert.True(Near(target.position + away + Vector3.up + azimuth, camera.position), camera.position.ToString());
			Assert.True(Near(new Vector3(48, 160, 0), camera.eulerAngles), camera.eulerAngles.ToString());
			// Yaw 160 and pitch 48 point the camera along -away/16, the unit direction back toward
			// the target.
			Assert.True(Near(-away / 16, camera.forward));
		}
	}
}
