/*
 * Tests for several smaller scripts: camera hooks, the throttle slider, the radar, the time bar,
 * image effects, screen scaling, sprite buttons, and a sweep over data and debug scripts. Each
 * test builds objects with the Scene helpers and then drives frames with Host.Step or Host.Run,
 * using simulated mouse input where needed. It then checks component state, drawn rectangles,
 * blits or the captured console log. Objects built inside Build get one frame before the
 * assertions start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OtherTests : Scene
{
	/// <summary>
	/// Counts each hook call, so the test can see how often the base class fires them when the same
	/// state is set twice.
	/// </summary>
	class CountingCamera : AircraftCamera
	{
		public int on, off;
		protected override void OnCameraEnabled() => on++;
		protected override void OnCameraDisabled() => off++;
	}

	[Fact]
	public void AircraftCameraCallsItsHooksOnlyWhenTheStateChanges()
	{
		var camera = Add<CountingCamera>("Camera");
		camera.SetCameraActive(true);
		// A second true while the camera is already active must not call OnCameraEnabled again,
		// and the repeated false below works the same way, which gives one call of each.
		camera.SetCameraActive(true);
		camera.SetCameraActive(false);
		camera.SetCameraActive(false);
		Assert.Equal((1, 1), (camera.on, camera.off));
	}

	[Fact]
	public void ThrottleSliderSetsBothEnginesInputAndState()
	{
		ScrollerDragScript slider = null;
		Build(() =>
		{
			var cam = MainCamera();
			var track = Obj("Track");
			track.transform.position = new Vector3(-7.33f, 0, 10);
			slider = Add<ScrollerDragScript>("Knob", track);
			slider.tag = "Scroller";
			slider.transform.localPosition = new Vector3(0, 0.3f, 0);
			slider.cameraObject = cam.gameObject;
			slider.planeObject = Add<Rigidbody>("Plane").gameObject;
			slider.LEngineScript = Add<Engine>("LEngine");
			slider.REngineScript = Add<Engine>("REngine");
		});
		// Drags the held knob at screen x 74 through y 337, 347, 357 and 367, one frame per step.
		for (int y = 337; y <= 367; y += 10) { Host.SetMouse(74, y, true); Host.Step(); }
		// Precision 1 rounds both sides to one decimal, so any input that rounds to 0.8 passes.
		Assert.Equal(0.84f, slider.LEngineScript.engineInputValue, 1);
		Assert.Equal(slider.LEngineScript.engineInputValue, slider.REngineScript.engineInputValue);
		Assert.Equal(Engine.EngineState.Running, slider.REngineScript.State);
		// Dragging back from 357 to 307 lowers the input to 0.2, where the engine is expected to
		// be Starting rather than Running.
		for (int y = 357; y >= 307; y -= 10) { Host.SetMouse(74, y, true); Host.Step(); }
		Assert.Equal(0.2f, slider.LEngineScript.engineInputValue, 3);
		Assert.Equal(Engine.EngineState.Starting, slider.LEngineScript.State);
	}

	[Fact]
	public void RadarStaysOverTheAircraftAndTurnsItsMarker()
	{
		GameObject aircraft = null, radar = null;
		Build(() =>
		{
			aircraft = Obj("AircraftModel");
			Obj("planeId");
			radar = Add<RadarController>("Radar").gameObject;
			radar.transform.position = new Vector3(0, 300, 0);
		});
		// The aircraft moves after Build, so the next frame must carry the radar to its x and z
		// while the radar keeps its own height of 300.
		aircraft.transform.position = new Vector3(5, 100, 7);
		aircraft.transform.rotation = Quaternion.Euler(0, 30, 0);
		Host.Step();
		Assert.Equal(new Vector3(5, 300, 7), radar.transform.position);
		// The aircraft's 30-degree yaw is expected to show on the marker's local z angle.
		Assert.Equal(30f, GameObject.Find("planeId").transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void TimeBarCountsUnpausedTimeTogglesEachDurationAndShrinks()
	{
		var timer = Add<Timer>("Timer");
		timer.SetTimeDuration(5);
		// Three seconds pass before StartTimer, and the elapsed value of 2 below shows that they
		// are not counted.
		Host.Run(3);
		timer.StartTimer();
		Host.Run(2);
		Assert.Equal(2, timer.GetElapsedTime());
		// The second drawn rectangle is the bar, and its width of 180 does not change while the
		// timer is paused.
		Assert.Equal(3, Host.Drawn.Count);
		Assert.Equal(180f, Host.Drawn[1].rect.width, 0);
		timer.Pause();
		Host.Run(1);
		Assert.Equal(2, timer.GetElapsedTime());
		Assert.Equal(180f, Host.Drawn[1].rect.width, 0);
		timer.Resume();
		// Toggle returns false until the 5-second duration has passed. After 3.05 more seconds the
		// elapsed time is 2 + 3.05 = 5.05, so the next call returns true once and the call after
		// it returns false.
		Assert.False(timer.Toggle());
		Host.Run(3.05f);
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		// Decrement adds time, so 5.05 + 2 reads back as 7. Increment(100) takes away more than
		// has elapsed and reads as 0, not as a negative value.
		timer.Decrement(2);
		Assert.Equal(7, timer.GetElapsedTime());
		timer.Increment(100);
		Assert.Equal(0, timer.GetElapsedTime());
	}

	[Fact]
	public void ImageEffectsRenderTheCameraImageThroughTheirMaterial()
	{
		TwirlEffect twirl = null;
		Build(() =>
		{
			twirl = MainCamera().gameObject.AddComponent<TwirlEffect>();
			twirl.shader = Shader.Find("Twirl");
			var vortex = Add<Camera>("Second").gameObject.AddComponent<VortexEffect>();
			vortex.shader = Shader.Find("Vortex");
			var sepia = Add<Camera>("Third").gameObject.AddComponent<SepiaToneEffect>();
			sepia.shader = Shader.Find("Sepia");
		});
		// One blit is expected per effect, each using the shader assigned during Build, in the
		// order Twirl, Vortex, Sepia.
		Assert.Equal(new[] { "Twirl", "Vortex", "Sepia" }, Host.Blits.Select(b => b.material.shader.name));
		// The effects' default material values are expected to be an angle of 50 for the twirl,
		// 0.3 in the z of the twirl's _CenterRadius and 0.4 in the w of the vortex's.
		Assert.Equal(50f, Host.Blits[0].material.GetFloat("_Angle"));
		Assert.Equal(0.3f, Host.Blits[0].material.GetVector("_CenterRadius").z);
		Assert.Equal(0.4f, Host.Blits[1].material.GetVector("_CenterRadius").w);
	}

	[Fact]
	public void ScreenScalingFollowsTheScreenFromThe960By640Layout()
	{
		// At 1920 x 1280 both axes scale by 2 from the 960 x 640 layout, so 480 maps to 960 and
		// 320 maps to 640.
		Host.SetScreen(1920, 1280);
		Assert.Equal(960f, Utils.getX(480));
		Assert.Equal(640f, Utils.getY(320));
		GUITexture texture = null;
		Build(() =>
		{
			texture = Add<GUITexture>("Logo");
			texture.pixelInset = new Rect(10, 20, 100, 50);
			texture.gameObject.AddComponent<MultiresolutionObject>();
		});
		// Every field of the inset doubles, so (10, 20, 100, 50) becomes (20, 40, 200, 100).
		Assert.Equal("(x:20.00, y:40.00, width:200.00, height:100.00)", texture.pixelInset.ToString());
	}

	[Fact]
	public void SpriteButtonRaisesBeginDragAndDownAndGrowsAndSwapsItsSprite()
	{
		DialogButton button = null;
		var pressed = Sprite.Create(new Texture2D(120, 60), new Rect(0, 0, 120, 60), new Vector2(0.5f, 0.5f));
		Build(() =>
		{
			MainCamera();
			// 480, 320 is the centre of the 960 x 640 layout, so Button places the button straight
			// ahead of the camera.
			button = Button("Button", 480, 320);
			button.hasTexture = true;
			button.texture1 = button.GetComponent<SpriteRenderer>().sprite;
			button.texture2 = pressed;
		});
		string heard = "";
		button.TouchBegin_Click_Event += g => heard += "begin ";
		button.TouchDrag_Click_Event += g => heard += "drag ";
		button.TouchDown_Click_Event += g => heard += "down";
		Host.SetMouse(480, 320, true);
		// Ten held frames let the button grow past a scale of 1.02 and swap in the pressed sprite.
		Frames(10);
		Assert.Same(pressed, button.GetComponent<SpriteRenderer>().sprite);
		Assert.True(button.transform.localScale.x > 1.02f);
		// Moving to x 700 while still held raises the drag event, and the release afterwards
		// raises down.
		Host.SetMouse(700, 320, true);
		Frames(3);
		Host.SetMouse(480, 320, false);
		Host.Step();
		Assert.Equal("begin drag down", heard);
		Assert.Same(button.texture1, button.GetComponent<SpriteRenderer>().sprite);
		// Sixty frames after release the scale is back at 1.
		Frames(60);
		Assert.Equal(1f, button.transform.localScale.x, 3);
		// Once deactivated, the button raises no more events, so a click leaves heard unchanged.
		button.SetActive(false);
		Click(480, 320);
		Assert.Equal("begin drag down", heard);
	}

	[Fact]
	public void DataAndDebugPartsHoldTheirValuesDrawAndLog()
	{
		// GetLevelValue returns -1 when no values are set, and with values {2, 7} index 1 gives 7.
		Assert.Equal(-1, new MissionLevels().GetLevelValue(0));
		Assert.Equal(7, new MissionLevels { levelValues = new[] { 2, 7 } }.GetLevelValue(1));
		// To pass at three decimals, the constants must give exactly 19.4 knots for 10 m/s and 328
		// feet for 100 m.
		Assert.Equal(19.4f, 10 * Conversions.MetersPerSecondToKnots, 3);
		Assert.Equal(328f, 100 * Conversions.MetersToFeet, 3);
		Assert.Equal(6, (int)EasingType.Quintic);
		RayCastTest looker = null;
		// Many scripts share one scene so that each one's startup and first frame run, and the
		// Scene base fails the test if any of them throws.
		Build(() =>
		{
			MainCamera();
			Assert.Equal(10f, Add<ClampTest>("Clamp").clampVal);
			Add<AnimationCarsManager>("Cars");
			Add<AnimationScript>("AnimationScript").assignCamera();
			Add<CargoBoxPlacementCheck>("Cargo");
			Button("Hinge", 480, 320).gameObject.AddComponent<AttackHingeOnCLick>();
			var target = Obj("Target");
			target.transform.position = new Vector3(10, 0, 0);
			Add<CameraRotation>("CameraRotation").cameraTarget = target.transform;
			looker = Add<RayCastTest>("Looker");
			looker.cameraTarget = target.transform;
			Add<PlainerDetection>("Detector").transform.position = new Vector3(0, 5, 0);
			Box(Obj("Ground"), new Vector3(50, 1, 50));
		});
		Click(480, 320);
		// The target at (10, 0, 0) lies on +x from the origin, which is a yaw of 90 degrees.
		Assert.Equal(90f, looker.transform.eulerAngles.y, 3);
		// A ray in this scene is expected to reach the 50 x 1 x 50 ground box and log its name to
		// the captured console.
		Assert.Contains("Hit object: Ground", Log);
	}
}
