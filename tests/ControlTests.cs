/*
 * xUnit facts that steer the robot and the view with touch, drag, lift, tap and key commands. They
 * also check the small helper scripts of the loading, menu and picker scenes, and the Timer class.
 * Positions and angles are read from named objects after timed waits.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ControlTests
{
	[Fact]
	public void JoystickRunsTheRobotForwardAndJumpLiftsIt()
	{
		// Dragging the Knob 150 up for a second must carry the tank more than 3 units along z
		// while the camera pivot stays level; after lift the knob is back at (-6, 97.5, 0).
		List<string> lines = Play.Run(Play.ToStartedRound + "touch Knob\ndrag 0 150\nwait 1");
		Assert.True(Play.Find("tank").transform.position.z > 3);
		Assert.True(Play.Get<JSCommunicator>("JSCommunicator").isMoving);
		Assert.Contains("animation run on Robot1", lines);
		Assert.Equal(0, Play.Find("CameraPivot").transform.localEulerAngles.x);
		Play.More("lift\nwait 0.1");
		Assert.False(Play.Get<JSCommunicator>("JSCommunicator").isMoving);
		Assert.Equal(new Vector3(-6, 97.5f, 0), Play.Find("Knob").transform.position);

		// Both the JumpButton and the Jump input button must lift the tank above 0.3, and it must
		// be back on the ground within a second.
		lines = Play.More("tap JumpButton\nwait 0.1");
		Assert.Contains("animation Jump on Robot1", lines);
		Assert.True(Play.Find("tank").transform.position.y > 0.3f);
		Play.More("wait 1");
		Assert.Equal(0, Play.Find("tank").transform.position.y, 3);
		Play.More("key Jump\nwait 0.1");
		Assert.True(Play.Find("tank").transform.position.y > 0.3f);

		// Standing does not build up fall speed: off the edge the robot starts falling from rest.
		Play.More("wait 2");
		Play.Find("Ground").SetActive(false);
		Play.More("wait 0.1");
		Assert.True(Play.Find("tank").transform.position.y > -0.2f);
	}

	[Fact]
	public void DialogButtonClicksOnlyWhenPressAndReleaseLandOnIt()
	{
		// The press starts on JumpButton but is dragged 300 px away before lift, and a look drag
		// follows; neither may make the robot jump.
		List<string> lines = Play.Run(Play.ToStartedRound + "touch JumpButton\ndrag 300 300\nlift\nwait 0.5\ntouch RotationArea\ndrag -50 0\nwait 0.1\nlift\nwait 0.5");
		Assert.DoesNotContain("animation Jump on Robot1", lines);
		Assert.Equal(0, Play.Find("tank").transform.position.y, 3);
	}

	[Fact]
	public void DraggingTheLookAreaTurnsTheCameraAndTheTurret()
	{
		// A -50 drag gives the pivot rotx 20 and the turret rotx 30; localEulerAngles reads from 0
		// to 360, so the pivot's -20 degree yaw shows as 340, and holding the area for 3 s lets
		// the turret settle at 330.
		Play.Run(Play.ToStartedRound + "touch RotationArea\ndrag -50 0\nwait 1\nlift\nwait 1");
		Assert.Equal(20, Play.Get<SmoothRotationScriptNew>("CameraPivot").rotx, 3);
		Assert.Equal(340, Play.Find("CameraPivot").transform.localEulerAngles.y, 0);
		Assert.Equal(30, Play.Get<SmoothRotationScript>("Turret").rotx, 3);
		Assert.NotEqual(0, Play.Find("Turret").transform.localEulerAngles.y);
		Play.More("touch RotationArea\nwait 3");
		Assert.Equal(330, Play.Find("Turret").transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void SmallHelpersDoTheirPartInTheirScenes()
	{
		// The loading scene spins its glow and gear; at the menu, MoreApps shrinks to 0.8 while
		// held and is back to 1 after lift, and the spotlight moves.
		Play.Run("wait 0.5");
		Assert.NotEqual(0, Play.Find("LoadingGlow").transform.localEulerAngles.z);
		Assert.NotEqual(0, Play.Find("LoadingGear").transform.localEulerAngles.x);
		Play.More("wait 3\ntouch MoreApps\nwait 0.5");
		Assert.Equal(0.8f, Play.Find("MoreApps").transform.localScale.x, 3);
		Vector3 spot = Play.Find("MenuSpotlight").transform.position;
		Play.More("lift\nwait 0.5");
		Assert.Equal(1, Play.Find("MoreApps").transform.localScale.x, 3);
		Assert.NotEqual(spot, Play.Find("MenuSpotlight").transform.position);

		// A new run into the robot picker: the model turns, bullet clones exist after the next
		// Next, and firing in the round emits tracer particles.
		Play.Run("wait 3.5\nclick Play\nwait 0.5\nclick Next\nwait 0.5");
		Assert.NotEqual(0, Play.Find("RobotModel1").transform.localEulerAngles.y);
		Play.More("click Next\nwait 0.1");
		Assert.Contains(Engine.Objects, g => g.name == "Bullet(Clone)");
		List<string> lines = Play.More("click StartGame\ntap FireButton");
		Assert.Contains("particles BulletTracer", lines);
	}

	[Fact]
	public void TimerCountsPlayTimeLessPausesAndTogglesOncePerInterval()
	{
		Play.Run("wait 0.1");
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		timer.SetTimeDuration(1);
		timer.StartTimer();
		int toggles = 0;
		for (int frame = 0; frame < 75; frame++)
		{
			Engine.Frame();
			if (timer.Toggle()) toggles++;
		}
		// Two toggles in 75 frames at a one-second interval; the 2 s of pause add nothing, so the
		// 3.2 elapsed seconds are the 75 frames plus the 0.7 s wait, and GetElapsedTime gives the
		// whole 3.
		Assert.Equal(2, toggles);
		timer.pause();
		Play.More("wait 2");
		Assert.False(timer.Toggle());
		timer.resume();
		Play.More("wait 0.7");
		Assert.Equal(3, timer.GetElapsedTime());
		Assert.Equal(3.2f, timer.GetElapsedSeconds(), 1);
	}
}
