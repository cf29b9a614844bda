// Plays Unity's part: builds the scene the scripts expect, runs five seconds of a player's input,
// and prints what the scripts did once a second.
using System;
using UnityEngine;

// Builds a bike, a chase camera with one fixed view, a HUD under the camera, a ground marker, a
// bullet and an intro. It then runs 150 frames of 1/30 s input through Host.Frame and prints the
// state every 30 frames. Gyro goes on the bike before BikeControl so it updates first each frame.
var bike = new GameObject();
bike.AddComponent<Gyro>();
var control = bike.AddComponent<BikeControl>();
// Host.Frame skips the bike until ADS sets it active, which the ads test shows happens on the
// first frame with no ad showing.
bike.SetActive(false);
Host.Set(new GameObject().AddComponent<ADS>(), "gameController", bike);

var view = new GameObject();
view.transform.position = new Vector3(10, 3, 0);
var head = new GameObject();
var camera = head.AddComponent<Camera>();
var chase = head.AddComponent<BikeCamera>();
chase.target = bike.transform;
chase.cameraSwitchView = new[] { view.transform };

var hud = new GameObject();
hud.transform.parent = head.transform;
Host.Set(hud.AddComponent<HUD>(), "head", head.transform);
var marker = new GameObject();
Host.Set(marker.AddComponent<Followe>(), "target", bike);
var shot = new GameObject();
shot.transform.parent = new GameObject().transform;
shot.AddComponent<bullet>();
var intro = new GameObject().AddComponent<Intro>();

Input.axes["Vertical"] = 1;
for (int frame = 1; frame <= 150; frame++)
{
	// Host.Frame clears keyDown after each frame, so this is a single press.
	if (frame == 40) Input.keyDown = KeyCode.C;
	// Steers right for frames 46 to 75, one second at 1/30 s a frame.
	Input.axes["Horizontal"] = frame > 45 && frame <= 75 ? 1 : 0;
	Host.Frame(1 / 30f);
	// Thirty frames of 1/30 s make one second of Time.time.
	if (frame % 30 == 0)
		Console.WriteLine($"{Time.time:F0}s bike {bike.transform.position} speed {control.speed}, camera {head.transform.position} fov {camera.fieldOfView}, HUD {hud.transform.localPosition}, marker {marker.transform.position}, bullet {(Host.objects.Contains(shot) ? "flying" : "gone")}");
}
intro.LoadMainScene();
