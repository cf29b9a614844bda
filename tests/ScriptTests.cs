/*
 * Builds small scenes from the scripts, drives them through Host.Frame with set Input values, and
 * checks positions, fields and what stays in the scene. Every test shares the static Host.objects
 * and Input, so the constructor clears them and the platform, and parallel runs are turned off.
 * Ride and Frames set up the bike-and-camera scene and step it by a fixed deltaTime.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts as a scene joins them; the stand-in's scene and Input are one, so each test starts anew.
public class ScriptTests
{
	public ScriptTests()
	{
		Host.objects.Clear();
		Input.axes.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	/// <summary>
	/// The default 0.02 s makes 50 frames one second.
	/// </summary>
	static void Frames(int count, float deltaTime = 0.02f)
	{
		for (int i = 0; i < count; i++) Host.Frame(deltaTime);
	}

	/// <summary>
	/// Passes when the three absolute differences sum under 0.01, so (1, 2, 3) against (1.004,
	/// 2.004, 3) passes at 0.008.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) => Assert.True(
		Mathf.Abs(expected.x - actual.x) + Mathf.Abs(expected.y - actual.y) + Mathf.Abs(expected.z - actual.z) < 0.01f,
		$"expected {expected}, got {actual}");

	[Fact]
	public void FolloweStandsUnderItsTargetOnTheGround()
	{
		var target = new GameObject();
		var marker = new GameObject();
		Host.Set(marker.AddComponent<Followe>(), "target", target);
		target.transform.position = new Vector3(3, 7, 4);
		Host.Frame(0.02f);
		Near(new Vector3(3, 0, 4), marker.transform.position);
	}

	[Fact]
	public void BulletFliesForwardThenGoesWithItsParentAfterThreeSeconds()
	{
		var parent = new GameObject();
		var shot = new GameObject();
		shot.transform.parent = parent.transform;
		Host.Set(shot.AddComponent<bullet>(), "speed", 4f);
		// Six half-second frames make 3 s, so at speed 4 the shot is 4 × 3 = 12 along its local z
		// while the parent is still in the scene; two more frames pass the three seconds.
		Frames(6, 0.5f);
		Near(new Vector3(0, 0, 12), shot.transform.localPosition);
		Assert.Contains(parent, Host.objects);
		Frames(2, 0.5f);
		Assert.DoesNotContain(parent, Host.objects);
		Assert.DoesNotContain(shot, Host.objects);
	}

	[Fact]
	public void IntroAsksForTheMainMenu()
	{
		new GameObject().AddComponent<Intro>().LoadMainScene();
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}

	[Fact]
	public void HudFollowsTheHeadAndHoldsXPastThirtyDegreesEitherWay()
	{
		var head = new GameObject().transform;
		var hud = new GameObject().AddComponent<HUD>();
		Host.Set(hud, "head", head);
		var steps = new[] {
			(new Vector3(10, 20, 0), new Vector3(-0.08f, 0.04f, 0.4f)),
			(new Vector3(-10, 40, 0), new Vector3(-0.08f, -0.04f, 0.4f)),
			(new Vector3(0, -40, 0), new Vector3(-0.08f, 0, 0.4f)) };
		// Quaternion.Euler stores -10 as 350 and -40 as 320.
		foreach (var (look, expected) in steps)
		{
			head.eulerAngles = look;
			Host.Frame(0.02f);
			Near(expected, hud.transform.localPosition);
		}
	}

	[Fact]
	public void GyroTurnsKeysJoystickAndTiltIntoMove()
	{
		var gyro = new GameObject().AddComponent<Gyro>();
		Input.axes["Horizontal"] = -1;
		Input.axes["Vertical"] = 0.5f;
		Host.Frame(0.02f);
		Near(new Vector3(-1, 0, 0.5f), gyro.move);

		var stick = new GameObject().AddComponent<UIJoystick>();
		Host.Set(gyro, "joystick", stick);
		gyro.UseJoystick = true;
		stick.position = new Vector3(0.3f, 1.5f, 0);
		Host.Frame(0.02f);
		Near(new Vector3(0.3f, 0, 0), gyro.move);
		gyro.UseJoystick = false;

		// A frame of 0.5 s takes the filter all the way.
		Application.platform = RuntimePlatform.Android;
		Input.acceleration = new Vector3(0.1f, 0.2f, -0.3f);
		gyro.ResetAxes();
		Input.acceleration = new Vector3(0.3f, 0.2f, -0.8f);
		Host.Frame(0.5f);
		Near(new Vector3(0.4f, 0, 0.75f), gyro.move);
		Input.acceleration = new Vector3(0.1f, 0.2f, -1.1f);
		Host.Frame(0.5f);
		Near(new Vector3(0, 0, -1), gyro.move);

		var label = gyro.gameObject.AddComponent<UILabel>();
		Input.acceleration = new Vector3(0.6f, -0.05f, -0.2f);
		Host.Frame(0.5f);
		Assert.Equal("[FF0000]x : 0.50\n[00FF00]y : -0.25\n[0000FF]z : 0.10", label.text);
		Near(new Vector3(0, 0, -1), gyro.move);
	}

	[Fact]
	public void AdsActivatesTheGameOnceTheAdHasBeenShown()
	{
		var game = new GameObject();
		game.SetActive(false);
		Host.Set(new GameObject().AddComponent<ADS>(), "gameController", game);
		Advertisement.isShowing = true;
		// Three frames with an ad showing leave the game inactive, and the one frame after
		// isShowing clears activates it.
		Frames(3);
		Assert.False(game.activeSelf);
		Advertisement.isShowing = false;
		Host.Frame(0.02f);
		Assert.True(game.activeSelf);
	}

	// The bike, and a camera following it.
	static (BikeControl, BikeCamera) Ride(params Transform[] views)
	{
		// The bike's object is created before the camera's and Gyro is added before BikeControl,
		// so each frame updates the Gyro, then the bike, then the camera.
		var bike = new GameObject();
		bike.AddComponent<Gyro>();
		var chase = new GameObject().AddComponent<BikeCamera>();
		chase.gameObject.AddComponent<Camera>();
		chase.target = bike.transform;
		chase.cameraSwitchView = views;
		return (bike.AddComponent<BikeControl>(), chase);
	}

	[Fact]
	public void TheRideMovesTheBikeAndCStepsThroughTheFixedViewsToTheChaseViewBehindIt()
	{
		var first = new GameObject().transform;
		first.position = new Vector3(1, 2, 3);
		var second = new GameObject().transform;
		second.position = new Vector3(-4, 5, 6);
		var (bike, chase) = Ride(first, second);
		Input.axes["Vertical"] = 1;
		// 50 frames of 0.02 s are 1 s at full throttle: speed 1 × 150, so the bike travels 150
		// along z.
		Frames(50);
		Assert.Equal(150, bike.speed);
		Near(new Vector3(0, 0, 150), bike.transform.position);
		Near(first.position, chase.transform.position);
		Input.keyDown = KeyCode.C;
		Frames(2);
		Near(second.position, chase.transform.position);

		// This second C steps past the last fixed view to the chase view.
		Input.keyDown = KeyCode.C;
		Input.axes["Horizontal"] = 1;
		// Steering at 1 for 1 s at turnSpeed 90 yaws the bike 90° to face +x, and the next 150
		// frames (3 s) let the camera settle behind it at -x and above.
		Frames(50);
		Input.axes["Horizontal"] = 0;
		Frames(150);
		Assert.Equal(90, bike.transform.eulerAngles.y, 0.01f);
		Near(bike.transform.position + new Vector3(-4.698f, 6.710f, 0), chase.transform.position);
		Assert.Equal(75, chase.GetComponent<Camera>().fieldOfView);
	}

	[Fact]
	public void RidingBackwardsAboveSpeedTwoTurnsTheChaseViewToTheFront()
	{
		var (bike, chase) = Ride();
		Input.keyDown = KeyCode.C;
		Input.axes["Vertical"] = -1;
		// Vertical -1 puts BikeControl in gear 0 at speed 150 backwards, and the chase view is
		// expected in front of the bike on +z.
		Frames(150);
		Assert.Equal(0, bike.currentGear);
		Assert.True(bike.transform.position.z < 0);
		Near(bike.transform.position + new Vector3(0, 6.710f, 4.698f), chase.transform.position);
		// -0.01 gives speed 0.01 × 150 = 1.5, under 2 and still in gear 0, so the view is expected
		// back behind at -z.
		Input.axes["Vertical"] = -0.01f;
		Frames(150);
		Near(bike.transform.position + new Vector3(0, 6.710f, -4.698f), chase.transform.position);
	}

	[Fact]
	public void AColliderInTheLineOfSightBringsTheCameraInToIt()
	{
		var (bike, chase) = Ride();
		chase.lineOfSightMask = 1 << 8;
		var wall = new GameObject { layer = 8 };
		wall.AddComponent<SphereCollider>();
		wall.transform.position = new Vector3(0, 5.855f, -2.349f);
		// Layer 8 lies in the mask 1 << 8, so Physics.Raycast weighs the wall's 0.5-radius sphere.
		// The position is checked after a single frame.
		Input.keyDown = KeyCode.C;
		Host.Frame(0.02f);
		Near(new Vector3(0, 5.684f, -1.879f), chase.transform.position);
	}
}
