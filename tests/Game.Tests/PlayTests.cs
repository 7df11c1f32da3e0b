/*
 * Tests for level flow: the level manager, linked objectives and pick points, the ice and crane
 * objectives, the guide arrow, level-based placement, the objective strip and the level clock.
 * Many results depend on static state set first, such as GameConstants.levelNo,
 * GameManager.instance.TestMode or PlayerPrefs. The Pick and Truck helpers build a Player-tagged
 * trigger and a tagged body 50 units apart. A test completes an objective by moving the body onto
 * the trigger and stepping one frame. Static events are unsubscribed in finally blocks so that
 * handlers cannot fire in later tests.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayTests : Scene
{
	[Fact]
	public void LevelManagerShowsTheCurrentLevelAndCompletesIt()
	{
		// With levelNo 2 and three levels only the second child is active, so level numbers count
		// from 1.
		GameConstants.levelNo = 2;
		LevelManager m = null;
		Build(() => m = Levels(3));
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(m.levels, l => l.activeSelf));
		Assert.Same(m.levels[1], m.getCurrentLevel());
		// levelComplete writes "completed" to levelState, disables the current vehicle's controls,
		// makes its body kinematic and shows the game-over dialog.
		m.levelComplete(null);
		Assert.Equal("completed", PlayerPrefs.GetString("levelState"));
		Assert.False(m.GetCurrentVehical().controls.activeSelf);
		Assert.True(m.GetCurrentVehical().vehicle.rigidbody.isKinematic);
		Assert.True(m.gameOverDialouge.activeSelf);
	}

	[Fact]
	public void TestModePlaysTheTestLevelAndAFailedLevelIsStored()
	{
		// In test mode testLevel chooses the level instead of levelNo, so 3 selects levels[2].
		GameManager.instance.TestMode = true;
		LevelManager m = null;
		Build(() => { m = Levels(3); m.testLevel = 3; });
		Assert.Same(m.levels[2], m.getCurrentLevel());
		// A failure is stored in levelState with the spelling "falied".
		m.levelFailed(null);
		Assert.Equal("falied", PlayerPrefs.GetString("levelState"));
		Assert.True(m.gameOverDialouge.activeSelf);
	}

	/// <summary>
	/// Builds a 4 x 4 x 4 trigger that reacts to Player-tagged colliders, with last marking the
	/// final objective of its level.
	/// </summary>
	static PickPointObjective Pick(string name, GameObject parent, bool last)
	{
		var pick = Add<PickPointObjective>(name, parent);
		pick.ObjectTag = "Player";
		pick.isLastObjective = last;
		Box(pick.gameObject, new Vector3(4, 4, 4), true);
		return pick;
	}

	/// <summary>
	/// The body starts 50 units back on z, away from every trigger, and its Rigidbody and unit box
	/// let trigger contacts fire once a test moves it.
	/// </summary>
	static GameObject Truck()
	{
		var truck = Obj("Truck");
		truck.tag = "Player";
		truck.transform.position = new Vector3(0, 0, -50);
		truck.AddComponent<Rigidbody>();
		Box(truck, Vector3.one);
		return truck;
	}

	[Fact]
	public void CompletingAnObjectiveMovesToTheNextAndTheLastCompletesTheLevel()
	{
		LinkedLevels level = null;
		PickPointObjective first = null, second = null;
		Build(() =>
		{
			level = Add<LinkedLevels>("Level");
			first = Pick("First", level.gameObject, false);
			second = Pick("Second", level.gameObject, true);
		});
		GameObject done = null;
		Action<GameObject> heard = g => done = g;
		Level.levelCompletedEvent += heard;
		try
		{
			// The first completion only advances to the second objective. The level event fires
			// with the level object only after the last one, and then there is no current
			// objective.
			first.complete();
			Assert.Null(done);
			Assert.Same(second.gameObject, level.getCurrentObjective());
			second.complete();
			Assert.Same(level.gameObject, done);
			Assert.Null(level.getCurrentObjective());
		}
		finally { Level.levelCompletedEvent -= heard; }
	}

	[Fact]
	public void PickPointCompletesWhenTheTaggedColliderEnters()
	{
		PickPointObjective pick = null;
		GameObject truck = null, other = null;
		Build(() =>
		{
			pick = Pick("Pick", null, true);
			Obj("Marker", pick.gameObject);
			pick.next = Obj("Next", null, false);
			truck = Truck();
			other = Truck();
			// This is the same body without the Player tag, so entering the trigger must not
			// complete it.
			other.tag = "Untagged";
		});
		GameObject done = null;
		Action<GameObject> heard = g => done = g;
		LevelObject.Objective_Complete += heard;
		try
		{
			other.transform.position = Vector3.zero;
			Host.Step();
			Assert.Null(done);
			truck.transform.position = Vector3.zero;
			Host.Step();
			Assert.Same(pick.gameObject, done);
			// On completion the next objective is enabled, and the pick point and its child marker
			// are hidden.
			Assert.True(pick.next.activeSelf);
			Assert.False(Host.FindAny("Marker").activeSelf);
			Assert.False(pick.gameObject.activeSelf);
		}
		finally { LevelObject.Objective_Complete -= heard; }
	}

	[Fact]
	public void BusAnimationCheckCompletesThePickPointOnce()
	{
		PickPointObjective pick = null;
		Build(() => { pick = Pick("Pick", null, true); pick.destroyOnAchievement = false; });
		int completions = 0;
		Action<GameObject> heard = g => completions++;
		LevelObject.Objective_Complete += heard;
		try
		{
			// Setting the static flag completes the pick point once within two frames and clears
			// the flag. The Scene base resets the flag before each test.
			busanimation.check = true;
			Frames(2);
			Assert.Equal(1, completions);
			Assert.False(busanimation.check);
		}
		finally { LevelObject.Objective_Complete -= heard; }
	}

	[Fact]
	public void IceObjectiveDestroysEachBlockAndCompletesAtZero()
	{
		RemoveIceObjective ice = null;
		GameObject[] blocks = new GameObject[2];
		Build(() =>
		{
			ice = Add<RemoveIceObjective>("Ice");
			Box(ice.gameObject, new Vector3(4, 4, 4), true);
			ice.NumberOFBlockToRemove = 2;
			ice.next = Obj("Next", null, false);
			Obj("Shard", Obj("IceChild", ice.gameObject));
			for (int i = 0; i < 2; i++) { blocks[i] = Truck(); blocks[i].tag = "block"; }
		});
		blocks[0].transform.position = Vector3.zero;
		Host.Step();
		// Each block that enters is destroyed, and a destroyed Unity object converts to false.
		Assert.False(blocks[0]);
		Assert.Equal(1, ice.NumberOFBlockToRemove);
		Assert.False(ice.next.activeSelf);
		blocks[1].transform.position = Vector3.zero;
		Host.Step();
		// At zero the next objective is enabled, the nested Shard is hidden and the trigger box is
		// disabled.
		Assert.True(ice.next.activeSelf);
		Assert.False(Host.FindAny("Shard").activeSelf);
		Assert.False(ice.GetComponent<BoxCollider>().enabled);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CraneObjectiveSwapsToCraneControlsAndHandsOverTheChosenCrane(bool digger)
	{
		CraneObjective crane = null;
		Build(() =>
		{
			crane = Add<CraneObjective>("Crane");
			crane.isdiggerCrane = digger;
			crane.snowTruck = Obj("SnowTruck");
			crane.oldControls = Obj("OldControls");
			crane.craneControls = Obj("CraneControls", null, false);
			crane.rcs = crane.craneControls.AddComponent<RotationControlScript>();
			crane.digger = Obj("Digger");
			crane.lifter = Obj("Lifter");
		});
		Assert.False(crane.snowTruck.activeSelf);
		Assert.False(crane.oldControls.activeSelf);
		Assert.True(crane.craneControls.activeSelf);
		var chosen = digger ? crane.digger : crane.lifter;
		Assert.True(chosen.activeSelf);
		Assert.False((digger ? crane.lifter : crane.digger).activeSelf);
		// The rotation control script is handed the chosen crane.
		Assert.Same(chosen, crane.rcs.crane);
	}

	[Fact]
	public void ArrowPointsAtItsTargetAtItsOwnHeightAndMovesOnAfterAnObjective()
	{
		// levelNo 2 selects arrowsTargets[1], so the targets are indexed by level minus one.
		GameConstants.levelNo = 2;
		Arrow arrow = null;
		PickPointObjective pick = null;
		RemoveIceObjective ice = null;
		Build(() =>
		{
			arrow = Add<Arrow>("Arrow");
			arrow.transform.position = new Vector3(0, 5, 0);
			var targets = Add<SetInitialTargetsForArrow>("Targets");
			targets.arrow = arrow;
			targets.arrowsTargets = new[] { Obj("T1").transform, Obj("T2").transform };
			targets.arrowsTargets[1].position = new Vector3(10, 0, 0);
			pick = Pick("Pick", null, false);
			pick.next = Obj("AfterPick");
			ice = Add<RemoveIceObjective>("Ice");
			ice.next = Obj("AfterIce");
		});
		Assert.Equal("T2", arrow.target.name);
		// T2 is at (10, 0, 0) and the arrow is at height 5, but the forward direction is (1, 0,
		// 0), so the arrow aims at the target taken at its own height.
		Assert.Equal(1f, arrow.transform.forward.x, 3);
		Assert.Equal(0f, arrow.transform.forward.y, 3);
		// Each completed objective retargets the arrow to that objective's next object.
		pick.ObjectiveCompleted();
		Assert.Same(pick.next.transform, arrow.target);
		ice.ObjectiveCompleted();
		Assert.Same(ice.next.transform, arrow.target);
	}

	[Fact]
	public void ObjectsArePlacedByLevel()
	{
		GameConstants.levelNo = 2;
		Transform moved = null, spot = null, placed = null, source = null, destination = null;
		Build(() =>
		{
			var byLevel = Add<SetObjectsLocationByLevel>("ByLevel");
			moved = byLevel.objectToBePosisioned = Obj("Moved").transform;
			byLevel.positions = new[] { Obj("P1").transform, Obj("P2").transform };
			spot = byLevel.positions[1];
			spot.position = new Vector3(1, 2, 3);
			spot.rotation = Quaternion.Euler(0, 90, 0);
			var setter = Add<SetTransforByLevel>("Placed");
			placed = setter.transform;
			setter.locations = Add<LocationByLevel>("Locations");
			setter.locations.locations = new[] { spot, spot };
			var onEnable = Add<SetPositionOnEnable>("OnEnable");
			onEnable.gameObject.SetActive(false);
			source = onEnable.source = spot;
			destination = onEnable.destination = Obj("Destination").transform;
		});
		// Level 2 selects positions[1], at (1, 2, 3) with a 90-degree yaw. The moved object takes
		// the position but keeps a yaw of 0.
		Assert.Equal(spot.position, moved.position);
		Assert.Equal(0f, moved.eulerAngles.y, 3);
		// The SetTransforByLevel object stays at the origin on level 2, while a second one built
		// on level 6 with the same locations is moved to the spot.
		Assert.Equal(Vector3.zero, placed.position);
		// Reactivation triggers SetPositionOnEnable, and the destination takes the source's
		// position and 90-degree yaw.
		Host.FindAny("OnEnable").SetActive(true);
		Assert.Equal(source.position, destination.position);
		Assert.Equal(90f, destination.eulerAngles.y, 3);
		GameConstants.levelNo = 6;
		Build(() => Add<SetTransforByLevel>("Placed6").locations = placed.gameObject.GetComponent<SetTransforByLevel>().locations);
		Assert.Equal(spot.position, Host.FindAny("Placed6").transform.position);
	}

	[Fact]
	public void ObjectiveStripShowsTheLevelObjectiveThenEachFinishedOneAndHidesTheHelp()
	{
		PlayerPrefs.SetInt("level", 4);
		GameConstants.levelNo = 2;
		ObjectiveStrip strip = null;
		PickPointObjective pick = null;
		Build(() =>
		{
			strip = Add<ObjectiveStrip>("Strip");
			strip.textMesh = strip.gameObject.AddComponent<TextMesh>();
			strip.gameObject.AddComponent<Animation>();
			strip.helpObject = Obj("Help");
			pick = Pick("Pick", null, false);
			pick.ObjectiveText = "Drive to the crane";
			pick.next = Add<CraneObjective>("Crane").gameObject;
			pick.next.SetActive(false);
		});
		// Under these level settings the starting text is expected to be "Objective: Take off and
		// land". Completing the pick point replaces it with that objective's ObjectiveText and
		// plays the strip's animation.
		Assert.Equal("Objective: Take off and land", strip.textMesh.text);
		pick.complete();
		Assert.Equal("Drive to the crane", strip.textMesh.text);
		Assert.True(strip.animation.isPlaying);
		// stipHidden hides the help object.
		strip.stipHidden();
		Assert.False(strip.helpObject.activeSelf);
		strip.gameObject.SetActive(false);
		// Host.Build runs without a Step, so setting up ShowObjectiveStipWithText alone
		// reactivates the hidden strip and sets its text.
		Host.Build(() =>
		{
			var show = Add<ShowObjectiveStipWithText>("Show");
			show.objStrip = strip;
			show.text = "Lift the box";
		});
		Assert.True(strip.gameObject.activeSelf);
		Assert.Equal("Lift the box", strip.textMesh.text);
	}

	[Fact]
	public void LevelClockCountsDownAndFailsTheLevelAtZero()
	{
		LevelManager m = null;
		TextMesh clock = null;
		Build(() =>
		{
			m = Levels();
			clock = Add<TextMesh>("Clock");
			clock.gameObject.AddComponent<LevelTime>().levelManager = m;
		});
		// After half a second the clock shows 1:59 of a 120-second limit, and 120 is saved under
		// Time.
		Host.Run(0.5f);
		Assert.Equal("1:59", clock.text);
		Assert.Equal(120, PlayerPrefs.GetInt("Time"));
		// 120 seconds in total reach zero, which fails the level and shows the dialog.
		Host.Run(119.5f);
		Assert.Equal("falied", PlayerPrefs.GetString("levelState"));
		Assert.True(m.gameOverDialouge.activeSelf);
		// One more second must not fail the level again, so the message appears once in the
		// captured log.
		Host.Run(1);
		Assert.Equal(1, Count(Log, "LevelManager--> failed"));
	}
}
