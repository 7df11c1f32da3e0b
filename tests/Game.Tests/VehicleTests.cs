/*
 * Checks the vehicle scripts in a scene host. Each test wires components inside Build, then drives
 * input through Host (mouse, touches, axes, platform) one Step or Frames batch at a time. It then
 * asserts component state and what the wheel drew. Order matters: presses come before releases,
 * and the Android platform is set before touches are sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleTests : Scene
{
	[Theory]
	[InlineData(false, 2)]
	[InlineData(true, 4)]
	public void TheLevelsVehicleIsSwitchedOnWithItsPartsAndEveryOtherOff(bool testMode, int chosen)
	{
		// With levelNo 3, the vehicle expected outside test mode is index 2. In test mode it is
		// testVehicle (4) instead, as the two InlineData rows show.
		GameConstants.levelNo = 3;
		GameManager.instance.TestMode = testMode;
		Vehicle[] vehicles = null;
		Build(() =>
		{
			// Each of the nine vehicles gets its own controls, camera, arrow and car objects, so
			// every part is checked separately.
			vehicles = Enumerable.Range(0, 9).Select(i =>
			{
				var v = Add<Vehicle>("Vehicle" + i);
				v.controls = Obj("Controls" + i);
				v.camera = Obj("Camera" + i);
				v.arrow = Obj("Arrow" + i);
				v.vehicle = Obj("Car" + i);
				v.vehicle.AddComponent<VehicleControl>();
				v.vehicle.AddComponent<DriveScript>();
				return v;
			}).ToArray();
			var manager = Add<VehicleManager>("Manager");
			manager.vehicleList = vehicles;
			manager.testVehicle = 4;
		});
		for (int i = 0; i < 9; i++)
		{
			bool on = i == chosen;
			Assert.Equal(on, vehicles[i].controls.activeSelf);
			Assert.Equal(on, vehicles[i].camera.activeSelf);
			Assert.Equal(on, vehicles[i].arrow.activeSelf);
			Assert.Equal(on, vehicles[i].vehicle.GetComponent<VehicleControl>().active);
			Assert.Equal(on, vehicles[i].vehicle.GetComponent<DriveScript>().enabled);
			// The car object stays active for every vehicle. Only its parts and scripts are
			// toggled.
			Assert.True(vehicles[i].vehicle.activeSelf);
		}
		Assert.Same(vehicles[chosen], Host.FindAny("Manager").GetComponent<VehicleManager>().getCurrentVehicle());
	}

	[Fact]
	public void PedalsSetTheHudSpeedWhileHeld()
	{
		VehicleControl car = null;
		Build(() =>
		{
			MainCamera();
			car = Add<VehicleControl>("Car");
			// The pedal buttons sit at (860, 80) and (100, 80), the points the mouse presses
			// below.
			Button("Accelrate", 860, 80).gameObject.AddComponent<Accelrate>().driveScript = car;
			Button("Brake", 100, 80).gameObject.AddComponent<ApplyBreak>().driveScript = car;
		});
		// Holding accelerate gives hudSpeed 1 and holding brake gives -1. Each release returns it
		// to 0.
		Host.SetMouse(860, 80, true);
		Host.Step();
		Assert.Equal(1f, car.hudSpeed);
		Host.SetMouse(860, 80, false);
		Host.Step();
		Assert.Equal(0f, car.hudSpeed);
		Host.SetMouse(100, 80, true);
		Host.Step();
		Assert.Equal(-1f, car.hudSpeed);
		Host.SetMouse(100, 80, false);
		Host.Step();
		Assert.Equal(0f, car.hudSpeed);
	}

	[Fact]
	public void OldDrivePedalsStartTheRaceBrakeAboveTenAndLetGoBelowTen()
	{
		DriveScript bus = null;
		Build(() =>
		{
			MainCamera();
			bus = Add<DriveScript>("Bus");
			Button("Accelrate", 860, 80).gameObject.AddComponent<AccelrateOldDriveScript>().driveScript = bus;
			Button("Brake", 100, 80).gameObject.AddComponent<ApplyBreakOldDriveScript>().driveScript = bus;
		});
		// busSpeed 20 is above ten, so the first accelerate press both starts the race and sets
		// brakeOn.
		bus.busSpeed = 20;
		Host.SetMouse(860, 80, true);
		Host.Step();
		Assert.True(bus.raceOn);
		Assert.Equal(1f, bus.engineStart);
		Assert.Equal(1f, bus.accelerator);
		Assert.Equal(1f, bus.acceleratorDirection);
		Assert.True(bus.brakeOn);
		// At speed 5, a press on empty screen at (400, 300) expects accelerator 0 and brakeOn
		// cleared.
		bus.busSpeed = 5;
		Host.SetMouse(400, 300, true);
		Host.Step();
		Assert.Equal(0f, bus.accelerator);
		Assert.False(bus.brakeOn);
		Host.SetMouse(400, 300, false);
		Host.Step();
		// Braking below ten expects direction -1 with brakeOn still false. Releasing then resets
		// accelerator to 0.
		Host.SetMouse(100, 80, true);
		Host.Step();
		Assert.Equal(-1f, bus.acceleratorDirection);
		Assert.False(bus.brakeOn);
		Host.SetMouse(100, 80, false);
		Host.Step();
		Assert.Equal(0f, bus.accelerator);
	}

	/// <summary>
	/// Builds a wheel bound to the given bus, the main camera, a 200 by 200 texture and a
	/// GamePlayManager sharing the level's vehicle manager. Callers create the bus first.
	/// </summary>
	RotationOldDriveScript Wheel(DriveScript bus)
	{
		RotationOldDriveScript wheel = null;
		Build(() =>
		{
			wheel = Add<RotationOldDriveScript>("Wheel");
			wheel.hcamera = MainCamera();
			wheel.driveScript = bus;
			wheel.texture_steering = new Texture2D(200, 200);
			wheel.gameplayManager = Add<GamePlayManager>("Play");
			wheel.gameplayManager.vmgr = Levels().veichleManager;
		});
		return wheel;
	}

	[Fact]
	public void KeysTurnTheWheelUpTo270AndItReturnsToCentre()
	{
		var bus = Add<DriveScript>("Bus");
		// With divider 10, ten frames of full right input expect steer 8 and a drawn rotation of
		// 80, ten times steer.
		bus.divider = 10;
		Wheel(bus);
		Host.SetAxis("Horizontal", 1);
		Frames(10);
		Assert.Equal(8f, bus.steer, 3);
		Assert.Equal(80f, Host.Drawn.Single().rotation, 3);
		// Forty more frames push past the limit, so the rotation stays at 270.
		Frames(40);
		Assert.Equal(270f, Host.Drawn.Single().rotation, 3);
		// Twenty-five frames after release, steer and rotation are back to exactly 0.
		Host.SetAxis("Horizontal", 0);
		Frames(25);
		Assert.Equal(0f, bus.steer);
		Assert.Equal(0f, Host.Drawn.Single().rotation);
	}

	[Fact]
	public void ATouchDraggedAroundTheWheelTurnsItClockwise()
	{
		Host.SetPlatform(RuntimePlatform.Android);
		var bus = Add<DriveScript>("Bus");
		Wheel(bus);
		// Touches walk a radius-100 circle around (140, 240) from 90 down to 30 degrees, starting
		// with Began. That is a 60-degree clockwise sweep, so steer and rotation both end at 60.
		foreach (float degrees in new[] { 90f, 80, 70, 60, 50, 40, 30 })
		{
			double r = degrees * System.Math.PI / 180;
			var at = new Vector2(140 + 100 * (float)System.Math.Cos(r), 240 + 100 * (float)System.Math.Sin(r));
			Host.SetTouches(new Touch { position = at, phase = degrees == 90 ? TouchPhase.Began : TouchPhase.Moved });
			Host.Step();
		}
		Assert.Equal(60f, bus.steer);
		Assert.Equal(60f, Host.Drawn.Single().rotation);
		// With no new touches, five frames return steer to 0.
		Frames(5);
		Assert.Equal(0f, bus.steer);
	}

	[Fact]
	public void JoystickKnobFollowsTheDragWithinItsRadiusAndSnapsBack()
	{
		JoyStick stick = null;
		JoyStickForklift fork = null;
		Build(() =>
		{
			var cam = MainCamera();
			stick = Add<JoyStick>("Stick");
			stick.transform.position = new Vector3(0, 0, 10);
			stick.cameraObject = cam.gameObject;
			fork = Add<JoyStickForklift>("Fork");
			fork.transform.position = new Vector3(0, 0, 10);
			fork.cameraObject = cam.gameObject;
		});
		// Dragging 100 pixels right and up expects about 0.601 on both stick axes. The forklift
		// stick keeps only the vertical part.
		Host.SetMouse(480, 320, true);
		Host.Step();
		Host.SetMouse(580, 420, true);
		Host.Step();
		Assert.Equal(0.601f, stick.GetPosition().x, 2);
		Assert.Equal(0.601f, stick.GetPosition().y, 2);
		Assert.Equal(0f, fork.GetPosition().x);
		Assert.Equal(0.601f, fork.GetPosition().y, 2);
		// A far drag is limited to a knob offset of length 1, and letting go zeroes both knobs.
		Host.SetMouse(960, 320, true);
		Host.Step();
		Assert.Equal(1f, stick.GetPosition().magnitude, 3);
		Host.SetMouse(960, 320, false);
		Host.Step();
		Assert.Equal(Vector3.zero, stick.GetPosition());
		Assert.Equal(Vector3.zero, fork.GetPosition());
	}

	[Fact]
	public void FireTruckSpraysWhileTheFireButtonIsHeldAndPutsOutTheFire()
	{
		Goat goat = null;
		LevelManager levels = null;
		Build(() =>
		{
			MainCamera();
			levels = Levels();
			goat = Add<Goat>("Goat");
			goat.transform.position = new Vector3(0, 0, 20);
			goat.lvlmgr = levels;
			goat.nozle = Obj("Nozzle", goat.gameObject).transform;
			goat.nozle.localPosition = new Vector3(2.5f, -1, 0);
			goat.moveJoystickObject = Add<JoyStick>("Joystick").gameObject;
			goat.moveJoystickObject.transform.position = new Vector3(-3, -3, 10);
			goat.moveJoystickObject.GetComponent<JoyStick>().cameraObject = Camera.main.gameObject;
			goat.waterParticles = Obj("Water", null, false);
			goat.waterAudio = goat.gameObject.AddComponent<AudioSource>();
			goat.waterControl = Obj("WaterControl");
			goat.fireAnimator = new[] { Add<ParticleAnimator>("Fire1"), Add<ParticleAnimator>("Fire2") };
			Box(Obj("FireButton"), Vector3.one).transform.position = new Vector3(3, -2, 10);
			Box(Obj("explosion"), new Vector3(2, 2, 2)).transform.position = new Vector3(0, 0, 30);
		});
		// (646, 209) is the screen point this test uses to press the fire button.
		Host.SetMouse(646, 209, true);
		Host.Step();
		Assert.True(goat.waterParticles.activeSelf);
		Assert.True(goat.waterAudio.isPlaying);
		// After 100 held frames, sizeGrow is about -0.5 and the level is not yet completed. 102
		// more frames complete it and hide waterControl.
		Frames(100);
		Assert.InRange(goat.fireAnimator[0].sizeGrow, -0.51f, -0.49f);
		Assert.Empty(PlayerPrefs.GetString("levelState"));
		Frames(102);
		Assert.Equal("completed", PlayerPrefs.GetString("levelState"));
		Assert.False(goat.waterControl.activeSelf);
		Host.SetMouse(646, 209, false);
		Host.Step();
		Assert.False(goat.waterParticles.activeSelf);
		Assert.False(goat.waterAudio.isPlaying);
		Host.SetPlatform(RuntimePlatform.Android);
		// Finger 1 starts the spray. Finger 2 ending on the button does not stop it. Only finger 1
		// ending, even away from the button, does.
		Host.SetTouches(new Touch { position = new Vector2(646, 209), phase = TouchPhase.Began, fingerId = 1 });
		Host.Step();
		Host.SetTouches(new Touch { position = new Vector2(646, 209), phase = TouchPhase.Ended, fingerId = 2 });
		Host.Step();
		Assert.True(goat.waterParticles.activeSelf);
		Host.SetTouches(new Touch { position = new Vector2(100, 500), phase = TouchPhase.Ended, fingerId = 1 });
		Host.Step();
		Assert.False(goat.waterParticles.activeSelf);
		// Moving the joystick by (3, 1.5) expects a goat yaw of 0.5 and a nozzle pitch of 20
		// degrees.
		goat.moveJoystickObject.transform.position += new Vector3(3, 1.5f, 0);
		Host.Step();
		Assert.Equal(0.5f, goat.transform.eulerAngles.y, 3);
		Assert.Equal(20f, goat.nozle.localEulerAngles.x, 3);
	}
}
