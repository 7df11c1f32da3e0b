/*
 * Builds an aircraft scene and checks the hurdle scoring, mission success and failure, sensor
 * takeoff and landing, camera and control-surface wiring, and crash handling. The Aircraft helper
 * lays out four levels of rings 1000 units apart along z. FlyTo teleports the root and steps one
 * frame so triggers fire, and Host.Run advances timed delays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : Scene
{
	AirCraftHandler handler;
	GameObject root;
	Sensor sensor;

	/// <summary>The aircraft as the flying scene joins it: four levels, each with its path, hurdles (child 0) and objective (child 1).</summary>
	void Aircraft(int level, bool sensorMode = true)
	{
		GameConstants.levelNo = level;
		Build(() =>
		{
			MainCamera();
			root = Obj("AircraftRoot");
			root.AddComponent<Rigidbody>();
			root.AddComponent<Aircraft>();
			handler = Add<AirCraftHandler>("AircraftModel", root);
			handler.tag = "AircraftModel";
			foreach (var name in new[] { "Part1", "Part2", "Part3", "Part4" }) Obj(name, root, false);
			Obj("Part3a", root.transform.GetChild(3).gameObject, false);
			sensor = Add<Sensor>("Sensor", root);
			sensor.isSensorModeEnabled = sensorMode;
			// The sensor gets a trigger box only in sensor mode. Otherwise the MultiSensor's box
			// does the hurdle detection.
			if (sensorMode) Box(sensor.gameObject, Vector3.one, true);
			Box(Add<MultiSensor>("MultiSensor", root).gameObject, Vector3.one);
			handler.LEngine = Add<Engine>("LEngine").gameObject;
			handler.REngine = Add<Engine>("REngine").gameObject;
			handler.FrontWing = Add<ControlSurface>("FrontWing").gameObject;
			handler.FrontWing2 = Add<ControlSurface>("FrontWing2").gameObject;
			handler.BackWing = Add<ControlSurface>("BackWing").gameObject;
			handler.BackWing2 = Add<ControlSurface>("BackWing2").gameObject;
			Add<Camera>("Camera");
			Add<Camera>("InsideCamera").enabled = false;
			Add<SteerableNosewheel>("WheelFront");
			Add<Camera>("CrashCamera");
			Obj("RadarCamera");
			Button("CameraButton", 100, 600);
			Add<Timer>("Timer");
			handler.RingpassAudioClip = new AudioClip();
			handler.enableOnCrash = Obj("Wreck", null, false);
			handler.FlyButton = Button("Fly", 860, 100);
			handler.ratingDialog = Obj("RatingDialog");
			Button("button_likeit", 300, 300, handler.ratingDialog);
			Button("button_notnow", 600, 300, handler.ratingDialog);
			handler.paths = new Transform[4];
			handler.levelsArray = new Transform[4];
			// Path i sits at z 1000·i. Each mission object starts inactive, holding the Hurdles
			// child first and the Objective child second.
			for (int i = 0; i < 4; i++)
			{
				handler.paths[i] = Obj("Path" + i).transform;
				handler.paths[i].position = new Vector3(0, 0, 1000 * i);
				var levelObject = Obj("Mission" + i, null, false);
				handler.levelsArray[i] = levelObject.transform;
				var hurdles = Obj("Hurdles" + i, levelObject);
				Obj("Objective" + i, levelObject, false);
				// Two rings per level, at z 1000·i + 50 and + 100. Level 1's rings are worth 1 and
				// every other level's are worth 2, so level 2's pair is at z 2050 and 2100.
				for (int h = 0; h < 2; h++) Ring(hurdles, $"Ring{i}-{h}", i == 1 ? 1 : 2, new Vector3(0, 0, 1000 * i + 50 * (h + 1)));
			}
		});
	}

	/// <summary>
	/// Both the ring and its box child are tagged "Hurdle" and carry the same value. Only the box
	/// has a 4×4×1 trigger collider.
	/// </summary>
	static void Ring(GameObject parent, string name, int value, Vector3 at)
	{
		var ring = Obj(name, parent);
		ring.tag = "Hurdle";
		ring.AddComponent<Hurdle>().tag = value;
		var box = Obj(name + "Box", ring);
		box.tag = "Hurdle";
		box.AddComponent<Hurdle>().tag = value;
		Box(box, new Vector3(4, 4, 1), true);
		ring.transform.position = at;
	}

	/// <summary>
	/// Keeps the current height and moves to z on the centre line, then steps one frame so trigger
	/// contacts are processed.
	/// </summary>
	void FlyTo(float z) { root.transform.position = new Vector3(0, root.transform.position.y, z); Host.Step(); }

	[Fact]
	public void HurdlesInOrderScoreAndTheLastCompletesTheMissionWhichResetsTheAircraft()
	{
		// With the rateus preference at 1, the rating dialog appears after the mission ends.
		PlayerPrefs.SetInt("rateus", 1);
		Aircraft(2);
		// Level 2 starts the aircraft at its path, z 2000, with that mission and its objective
		// shown.
		Assert.Equal(2000f, root.transform.position.z);
		Assert.True(handler.levelsArray[2].gameObject.activeSelf);
		Assert.True(handler.levelsArray[2].GetChild(1).gameObject.activeSelf);
		Assert.False(handler.ratingDialog.activeSelf);
		// Two hits of value 2 match level 2's rings and play the ring sound. A 5 then completes
		// the mission, giving 50 coins and unlocking 3.
		handler.CheckMissionStat(2);
		handler.CheckMissionStat(2);
		Assert.True(handler.GetComponent<AudioSource>().isPlaying);
		handler.CheckMissionStat(5);
		Assert.True(GameConstants.isGameOver);
		Assert.Equal(50, GameConstants.totalCoins);
		Assert.Equal(3, PlayerPrefs.GetInt("unlockedlevels"));
		Assert.Equal(50, PlayerPrefs.GetInt("totalcoins"));
		root.transform.position = new Vector3(9, 9, 9);
		// Runs 2.1 seconds, past the delay before the reset puts the aircraft back at its path
		// start, kinematic, with the fly button hidden.
		Host.Run(2.1f);
		Assert.Equal(new Vector3(0, 0, 2000), root.transform.position);
		Assert.True(root.rigidbody.isKinematic);
		Assert.False(handler.levelsArray[2].gameObject.activeSelf);
		Assert.False(handler.FlyButton.gameObject.activeSelf);
		Assert.True(handler.ratingDialog.activeSelf);
		Click(600, 300);
		Assert.False(handler.ratingDialog.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
		handler.ratingDialog.SetActive(true);
		Click(300, 300);
		Assert.False(handler.ratingDialog.activeSelf);
		Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
		Assert.Equal(new[] { AGameUtils.RATE_US_URL }, Host.OpenedUrls);
		// Next moves to level 3, at z 3000, and shows the fly button. Pressing Fly releases the
		// body from kinematic.
		handler.GameOver_NextButton_OnClick(null);
		Assert.Equal(3, GameConstants.levelNo);
		Assert.Equal(3000f, root.transform.position.z);
		Assert.True(handler.FlyButton.gameObject.activeSelf);
		Assert.False(GameConstants.isGameOver);
		Click(860, 100);
		Assert.False(root.rigidbody.isKinematic);
		Assert.False(handler.FlyButton.gameObject.activeSelf);
	}

	[Fact]
	public void AWrongHurdleFailsTheMissionWhileLandingsAndListedNegativesDoNot()
	{
		// Unlocked levels is preset to 3, so the later win on level 1 leaves it unchanged.
		PlayerPrefs.SetInt("unlockedlevels", 3);
		Aircraft(1);
		// Neither 5 nor -3 ends the mission. A 2 does not match level 1's ring value of 1, so it
		// fails the mission.
		handler.CheckMissionStat(5);
		handler.CheckMissionStat(-3);
		Assert.False(GameConstants.isGameOver);
		handler.CheckMissionStat(2);
		Assert.Contains("Mission Failed", Log);
		// After 2.1 seconds the failure is shown: parts 1 and 3a appear, drag is set to 0.055, and
		// the objective hides.
		Host.Run(2.1f);
		Assert.True(GameConstants.isGameOver);
		Assert.True(root.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(root.transform.GetChild(3).GetChild(0).gameObject.activeSelf);
		Assert.Equal(0.055f, root.rigidbody.drag);
		Assert.False(handler.levelsArray[1].GetChild(1).gameObject.activeSelf);
		handler.RestartButton_OnClick(null);
		Assert.False(GameConstants.isGameOver);
		Assert.True(handler.FlyButton.gameObject.activeSelf);
		// After restart, the two value-1 rings complete level 1 for 20 coins.
		handler.CheckMissionStat(1);
		handler.CheckMissionStat(1);
		Assert.True(GameConstants.isGameOver);
		Assert.Equal(20, GameConstants.totalCoins);
		Assert.Equal(3, PlayerPrefs.GetInt("unlockedlevels"));
	}

	[Fact]
	public void CameraButtonAltitudeEnginesAndControlSurfacesFollowTheHandler()
	{
		Aircraft(0);
		var inside = GameObject.Find("InsideCamera").GetComponent<Camera>();
		Click(100, 600);
		Assert.True(inside.enabled);
		Click(100, 600);
		Assert.False(inside.enabled);
		root.transform.position = new Vector3(0, 42.7f, 0);
		// 42.7 reads as altitude 42, so the value is truncated toward zero, not rounded.
		Assert.Equal(42, handler.GetAltitude());
		handler.SetEnginePower(0.8f);
		Assert.Equal(0.8f, handler.LEngine.GetComponent<Engine>().engineInputValue);
		Assert.Equal(0.8f, handler.REngine.GetComponent<Engine>().engineInputValue);
		handler.SetFrontWingRotation(0.5f);
		// The front wings and the nose wheel take the input as given. The back wing receives it
		// negated, so 0.5 becomes −0.5.
		handler.SetBackWingRotation(0.5f);
		Assert.Equal(0.5f, handler.FrontWing2.GetComponent<ControlSurface>().wingInputValue);
		Assert.Equal(0.5f, GameObject.Find("WheelFront").GetComponent<SteerableNosewheel>().steerInputValue);
		Assert.Equal(-0.5f, handler.BackWing2.GetComponent<ControlSurface>().wingInputValue);
		handler.AdjustCrashCamera();
		var crash = GameObject.Find("CrashCamera").transform;
		// A dot product of 1 between the crash camera's forward vector and the direction to the
		// aircraft means it is aimed straight at the aircraft.
		Assert.Equal(1f, Vector3.Dot(crash.forward, (root.transform.position - crash.position).normalized), 3);
	}

	[Fact]
	public void SensorCountsHurdleBoxesReportsTakeoffAndLandingOnTheRunway()
	{
		Aircraft(2);
		Box(Obj("Runway"), new Vector3(10, 0.2f, 10)).tag = "Runway";
		// The runway is placed at z 2200, past both of level 2's rings.
		Host.FindAny("Runway").transform.position = new Vector3(0, 0, 2200);
		FlyTo(2050);
		Assert.False(Host.FindAny("Ring2-0").activeSelf);
		FlyTo(2100);
		// Climbing to y 10 and holding there for 61 frames registers a takeoff without ending the
		// game.
		root.transform.position = new Vector3(0, 10, 2150);
		Frames(61);
		Assert.True(sensor.isTakeOff);
		Assert.Contains(" FLight Take Off", Log);
		Assert.False(GameConstants.isGameOver);
		// Settling at y 0.5 on the runway for 61 frames registers a landing. That ends the mission
		// and pays level 2's 50 coins.
		root.transform.position = new Vector3(0, 0.5f, 2200);
		Frames(61);
		Assert.True(sensor.isLanded);
		Assert.True(GameConstants.isGameOver);
		Assert.Equal(50, GameConstants.totalCoins);
	}

	[Fact]
	public void AGrazeOfAHurdlesMeshBlocksTheHurdlesForTwoAndAHalfSeconds()
	{
		Aircraft(2);
		var mesh = Obj("Mesh");
		mesh.tag = "Hurdle";
		// A bare MeshCollider tagged "Hurdle" at z 1500 counts as a graze rather than a ring pass.
		mesh.AddComponent<MeshCollider>().transform.position = new Vector3(0, 0, 1500);
		FlyTo(1500);
		Assert.Contains("Failed", Log);
		// Within the block window, the first ring at 2050 stays active, meaning it was not
		// counted.
		FlyTo(2050);
		Assert.True(Host.FindAny("Ring2-0").activeSelf);
		// After 2.5 seconds the block lifts and the ring at 2100 is counted.
		Host.Run(2.5f);
		FlyTo(2100);
		Assert.False(Host.FindAny("Ring2-1").activeSelf);
		// Grazing again sets a new block. Restart clears it, so ring 2050 counts straight away.
		FlyTo(1500);
		handler.RestartButton_OnClick(null);
		FlyTo(2050);
		Assert.False(Host.FindAny("Ring2-0").activeSelf);
	}

	[Fact]
	public void OutsideSensorModeTheMultiSensorCountsEachHurdleOnce()
	{
		Aircraft(1, false);
		// Outside sensor mode the ring box triggers are disabled, so only the MultiSensor detects
		// rings.
		Assert.False(Host.FindAny("Ring1-0Box").GetComponent<BoxCollider>().enabled);
		FlyTo(1050);
		Assert.False(Host.FindAny("Ring1-0").activeSelf);
		Assert.False(GameConstants.isGameOver);
		// Each ring is counted once. The second of level 1's value-1 rings ends the mission with
		// 20 coins.
		FlyTo(1100);
		Assert.True(GameConstants.isGameOver);
		Assert.Equal(20, GameConstants.totalCoins);
	}

	[Fact]
	public void ACrashEndsTheGameLeavesTheExplosionAndShowsTheCrash()
	{
		Aircraft(2);
		var body = Add<PlaneCollisionDetection>("Body", root);
		body.transform.localPosition = Vector3.zero;
		// The body's trigger box hits the mountain placed at z 2300.
		Box(body.gameObject, Vector3.one, true);
		body.prefab_detonator = Obj("Detonator");
		FlyTo(2050);
		Assert.False(GameConstants.isGameOver);
		Box(Obj("Mountain"), Vector3.one).transform.position = new Vector3(0, 0, 2300);
		FlyTo(2300);
		Assert.True(GameConstants.isCrashed);
		Assert.NotNull(Host.FindAny("Detonator(Clone)"));
		// A crash spawns the detonator clone, sets drag to 50, hides Part4, and switches on the
		// crash camera and the wreck object.
		Assert.Equal(50f, root.rigidbody.drag);
		Assert.False(root.transform.GetChild(4).gameObject.activeSelf);
		Assert.True(GameObject.Find("CrashCamera").GetComponent<Camera>().enabled);
		Assert.True(handler.enableOnCrash.activeSelf);
		// After 2.1 seconds the crash camera turns off while the wreck stays. Three seconds later
		// the explosion clone is gone.
		Host.Run(2.1f);
		Assert.False(GameObject.Find("CrashCamera").GetComponent<Camera>().enabled);
		Assert.True(handler.enableOnCrash.activeSelf);
		Host.Run(3f);
		Assert.Null(Host.FindAny("Detonator(Clone)"));
	}
}
