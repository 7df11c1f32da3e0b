/*
 * Tests for parts wired up by hand: the tow-hitch ray caster, contact and trigger scripts,
 * animation helpers, and the loading car, click rotation and light switcher. Each test builds its
 * objects in Build, which also runs one frame. It then moves objects, clicks or sends messages and
 * checks active states, joints, physics flags and saved prefs. Objects start apart, so colliders
 * only touch when a test moves them together.
 */
using UnityEngine;
using Xunit;

public class PartsTests : Scene
{
	[Fact]
	public void TowHitchButtonShowsWhileTheRayFindsTheHookAndAClickAttachesThePlane()
	{
		MyRayCaster caster = null;
		GameObject hook = null;
		Build(() =>
		{
			MainCamera();
			caster = Add<MyRayCaster>("Caster");
			// The ray must hit a collider on an object with this name before the hitch button
			// shows.
			caster.colliderNameToBeHit = "Hook";
			caster.HingeButton = Button("HingeButton", 480, 320).gameObject;
			caster.HingeButton.AddComponent<Animation>();
			hook = Obj("Hook");
			// The hook starts 50 units away on z, so the first frame finds nothing and the button
			// stays hidden.
			Box(hook, Vector3.one).transform.position = new Vector3(0, 0, 50);
			var truck = Add<AttachHingeJoint>("TowTruck");
			truck.gameObject.AddComponent<VehicleControl>();
			// The joint starts inactive, and the click later enables it and connects the plane to
			// its HingeJoint.
			truck.joint = Obj("Joint", null, false);
			truck.joint.AddComponent<HingeJoint>();
			caster.attachHingeOnPlane = truck;
			caster.bodyToBeAttached = new[] { Add<Rigidbody>("Plane") };
			caster.bodyToBeAttached[0].isKinematic = true;
			caster.smoothFollow = Add<SmoothFollow>("Follow");
			// These fields are each set by reflection to a new active object of the same name.
			// GetField without binding flags finds only public fields, so renaming or hiding one
			// breaks this setup.
			foreach (var name in new[] { "camArrow", "arrow", "arrow1", "list", "path", "path2", "pathToDisable" })
				typeof(MyRayCaster).GetField(name).SetValue(caster, Obj(name));
			caster.camView = Obj("CamView").transform;
			// A 45-degree yaw lets the test see the click reset the camera view to 0.
			caster.camView.localRotation = Quaternion.Euler(0, 45, 0);
		});
		Assert.False(caster.HingeButton.activeSelf);
		Assert.False(caster.path.activeSelf);
		// At (1.5, 0, 0) the hook is in the caster's ray, so after one frame the button shows and
		// getRayHitObject returns the hook.
		hook.transform.position = new Vector3(1.5f, 0, 0);
		Host.Step();
		Assert.True(caster.HingeButton.activeSelf);
		Assert.Same(hook, caster.getRayHitObject());
		// 480, 320 is where Button placed the hitch button, so the click lands on it.
		Click(480, 320);
		var plane = caster.bodyToBeAttached[0];
		Assert.Same(plane, caster.attachHingeOnPlane.joint.GetComponent<HingeJoint>().connectedBody);
		Assert.True(caster.attachHingeOnPlane.joint.activeSelf);
		// Once attached, the plane is expected to be non-kinematic, the arrow and pathToDisable
		// hidden, and the other guide objects shown.
		Assert.False(plane.isKinematic);
		Assert.False(caster.arrow.activeSelf);
		Assert.True(caster.camArrow.activeSelf && caster.list.activeSelf && caster.path.activeSelf && caster.path2.activeSelf);
		Assert.False(caster.pathToDisable.activeSelf);
		// The click also sets the follow camera to a height of 20 and a distance of 50, and sets
		// the truck's wantedRpm to 300 and maxSteerAngle to 12.
		Assert.Equal(20f, caster.smoothFollow.height, 1);
		Assert.Equal(50f, caster.smoothFollow.distance);
		Assert.Equal(300f, caster.attachHingeOnPlane.GetComponent<VehicleControl>().carSetting.wantedRpm);
		Assert.Equal(12f, caster.attachHingeOnPlane.GetComponent<VehicleControl>().carSetting.maxSteerAngle);
		Assert.Equal(0f, caster.camView.localEulerAngles.y, 3);
		// The button is hidden after the click and stays hidden once the hook moves out of the ray
		// to (50, 0, 0).
		Assert.False(caster.HingeButton.activeSelf);
		hook.transform.position = new Vector3(50, 0, 0);
		Host.Step();
		Assert.False(caster.HingeButton.activeSelf);
	}

	[Fact]
	public void ContactsFailTheLevelPlayTheSoundAndMarkTheHeight()
	{
		LevelManager levels = null;
		GameObject plane = null, followMe = null, other = null, truck = null;
		BuildingColliderDetection building = null;
		HightCollider height = null;
		Build(() =>
		{
			// Levels gives the collision script a manager whose failure is written to levelState.
			levels = Levels();
			plane = Obj("Plane");
			plane.AddComponent<Rigidbody>();
			// The plane has a solid unit box, while the building and height scripts use trigger
			// boxes. The truck's collider sits on a child object and counts as part of the truck's
			// Rigidbody.
			Box(plane, Vector3.one);
			plane.AddComponent<CheckPlaneCollision>().lmgr = levels;
			other = Obj("Tree");
			Box(other, Vector3.one).transform.position = new Vector3(0, 0, 5);
			followMe = Obj("FollowMe");
			Box(followMe, Vector3.one).transform.position = new Vector3(0, 0, 10);
			building = Add<BuildingColliderDetection>("Building");
			Box(building.gameObject, Vector3.one, true).transform.position = new Vector3(0, 0, 20);
			building.hScript = Obj("Horn");
			building.hScript.AddComponent<AudioSource>();
			height = Add<HightCollider>("Height");
			Box(height.gameObject, Vector3.one, true).transform.position = new Vector3(0, 0, 30);
			truck = Obj("Truck");
			truck.AddComponent<Rigidbody>();
			Box(Obj("Body", truck), Vector3.one);
			truck.transform.position = new Vector3(0, 0, 100);
		});
		// A contact with Tree leaves levelState empty, while one with FollowMe fails the level,
		// stored as "falied".
		other.transform.position = Vector3.zero;
		Host.Step();
		Assert.Empty(PlayerPrefs.GetString("levelState"));
		followMe.transform.position = Vector3.zero;
		Host.Step();
		Assert.Equal("falied", PlayerPrefs.GetString("levelState"));
		// isHightReached stays false until the truck reaches the height trigger at z 30.
		Assert.False(height.isHightReached);
		// The truck entering the building trigger at z 20 is expected to start the Horn's
		// AudioSource.
		truck.transform.position = new Vector3(0, 0, 20);
		Host.Step();
		Assert.True(building.hScript.audio.isPlaying);
		truck.transform.position = new Vector3(0, 0, 30);
		Host.Step();
		Assert.True(height.isHightReached);
	}

	[Fact]
	public void AnimationHelpersSetSpeedsClipsAndObjects()
	{
		AnimatorController mover = null;
		BikeAnimationController bike = null;
		GameObject shown = null, early = null, late = null, gone = null;
		CargoAnimationCompletionScript cargo = null;
		Build(() =>
		{
			// The speed parameter is expected to read 0.5 after the object moves 0.5 units along z
			// in one step.
			mover = Add<AnimatorController>("Mover");
			mover.gameObject.AddComponent<Animator>();
			bike = Add<BikeAnimationController>("Bike");
			bike.animationComponent = bike.gameObject.AddComponent<Animation>();
			var handler = Add<AnimationCompleteEventHandler>("Handler");
			shown = handler.objectToEnable = Obj("Shown", null, false);
			var pre = Add<AnimationPreReq>("PreReq");
			// Both is in the enable list and the disable list and ends inactive, so the disable
			// list wins.
			pre.objectsToEnable = new[] { Obj("On", null, false), Obj("Both", null, false) };
			pre.objectsToDisanable = new[] { Obj("Off"), Host.FindAny("Both") };
			cargo = Add<CargoAnimationCompletionScript>("Cargo");
			// Early is enabled at startup, while Late and Gone change only on the
			// animationCompleted message.
			cargo.enableObjectsInAwake = new[] { early = Obj("Early", null, false) };
			cargo.enableObjects = new[] { late = Obj("Late", null, false) };
			cargo.disableAfterAnimation = new[] { gone = Obj("Gone") };
		});
		Assert.True(early.activeSelf);
		Assert.True(Host.FindAny("On").activeSelf);
		Assert.False(Host.FindAny("Off").activeSelf);
		Assert.False(Host.FindAny("Both").activeSelf);
		mover.transform.position = new Vector3(0, 0, 0.5f);
		Host.Step();
		Assert.Equal(0.5f, mover.GetComponent<Animator>().GetFloat("speed"), 3);
		// A negative steer plays DriveLeft and a positive one plays DriveRight. After
		// animateReverse, a steer call leaves the reverse clip playing.
		bike.animateSteer(-10, 30);
		Assert.True(bike.animationComponent.IsPlaying("DriveLeft"));
		bike.animateSteer(10, 30);
		Assert.True(bike.animationComponent.IsPlaying("DriveRight"));
		bike.animateReverse();
		bike.animateSteer(-10, 30);
		Assert.True(bike.animationComponent.IsPlaying("reverse"));
		bike.animateIdel();
		Assert.True(bike.animationComponent.IsPlaying("Idel"));
		// These handlers are reached by message name, so the method names must stay as they are.
		Host.FindAny("Handler").SendMessage("AnimationCompletedSuccessfully");
		Assert.True(shown.activeSelf);
		cargo.SendMessage("animationCompleted");
		Assert.True(late.activeSelf);
		Assert.False(gone.activeSelf);
		// After the completion message the cargo script's own object is inactive as well.
		Assert.False(cargo.gameObject.activeSelf);
	}

	[Fact]
	public void LoadingCarWheelsClickRotationAndNightLightsFollowTheirSettings()
	{
		CarLoadingAnimation car = null;
		GameObject rotated = null, light = null;
		Build(() =>
		{
			MainCamera();
			car = Add<CarLoadingAnimation>("Car");
			car.gameObject.AddComponent<Rigidbody>();
			// Startup is expected to copy enginePower to the wheels' motorTorque (checked on the
			// second wheel) and centerOfMass to the Rigidbody.
			car.enginePower = 40;
			car.centerOfMass = new Vector3(0, -1, 0);
			car.colliders = new[] { Add<WheelCollider>("Wheel1").transform, Add<WheelCollider>("Wheel2").transform };
			var click = Button("Door", 480, 320).gameObject.AddComponent<ChangeRotOfObjectOnClick>();
			rotated = click.objectToBeRotated = Obj("Door");
			click.rotVect = new Vector3(0, 90, 0);
			click.endRotation = new Vector3(0, -45, 0);
			var lights = Add<LightSwitcher>("Lights");
			lights.LightsToTurnOn = new[] { light = Obj("Lamp") };
		});
		Assert.Equal(40f, car.colliders[1].GetComponent<WheelCollider>().motorTorque);
		Assert.Equal(-1f, car.rigidbody.centerOfMass.y);
		// Pressing turns the door to rotVect's 90 degrees. Release ends at 45 rather than 315, so
		// endRotation's -45 is added to the pressed 90 rather than set as an absolute angle.
		Host.SetMouse(480, 320, true);
		Host.Step();
		Assert.Equal(90f, rotated.transform.eulerAngles.y, 3);
		Host.SetMouse(480, 320, false);
		Host.Step();
		Assert.Equal(45f, rotated.transform.eulerAngles.y, 3);
		// The lamp is off by day and turns on as soon as the environment is set to night.
		// CurrentEnvironment is static and the Scene base does not reset it, so finally restores
		// day.
		Assert.False(light.activeSelf);
		try
		{
			Environment.CurrentEnvironment = Environment.EnvironmentStates.night;
			Assert.True(light.activeSelf);
		}
		finally { Environment.CurrentEnvironment = Environment.EnvironmentStates.day; }
	}
}
