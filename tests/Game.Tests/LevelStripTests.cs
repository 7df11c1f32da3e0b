/*
 * Checks the horizontally scrolling level strip: tapping open and locked levels, drag scrolling
 * between limits, the Fly and Back buttons, and the unlock-all purchase. Level tiles sit at world
 * x −100, −90 and −80, which is the strip's x of −100 plus local offsets of 0, 10 and 20, all 200
 * units in front of the camera.
 */
using UnityEngine;
using Xunit;

public class LevelStripTests : Scene
{
	LevelSelection strip;
	SceneSwitcher switcher;

	/// <summary>Three levels 10 units apart, 200 units in front of the camera; only Level1 is open.</summary>
	void Strip()
	{
		Build(() =>
		{
			MainCamera();
			Add<AudioSource>("ButtonSoundObject");
			switcher = Add<SceneSwitcher>("SceneSwitcher");
			switcher.modeSelectionScene = Obj("ModePanel", null, false);
			switcher.levelSelectionScene = Obj("LevelPanel");
			switcher.loading = Obj("Loading", null, false);
			// LevelLength at x −178 marks the furthest left the strip can scroll. The strip's
			// starting x of −100 is the other end.
			Obj("LevelLength", Obj("Limits")).transform.position = new Vector3(-178, 0, 0);
			Obj("Hover");
			Button("LockedDialogOkButton", 480, 500, Obj("LockedDialog"));
			Button("UnlockAllButton", 480, 100);
			Button("UnlockNowButton", 600, 100);
			var bg = Obj("LockedBg");
			// The template sprite is itself tagged LockSprite, so tag counts include it.
			bg.tag = "LockSprite";
			strip = Add<LevelSelection>("Strip");
			strip.transform.position = new Vector3(-100, 0, 200);
			// A 300-wide collider, offset toward the camera, catches drags over the whole strip.
			Box(strip.gameObject, new Vector3(300, 10, 1)).center = new Vector3(0, 0, -1);
			strip.cam = Camera.main;
			strip.Prefab_LockedBg = bg;
			strip.BackButton = Button("Back", 100, 100).gameObject;
			strip.FlyButton = Button("Fly", 860, 100).gameObject;
			for (int i = 0; i < 3; i++)
			{
				var level = Obj("Level" + (i + 1), strip.gameObject);
				level.transform.localPosition = new Vector3(10 * i, 0, 0);
				level.tag = "Level";
				Box(level, new Vector3(8, 8, 1));
			}
		});
	}

	/// <summary>
	/// Maps a world x at the strip's depth to a screen column, with 480 as the centre column. For
	/// example, ScreenX(−90) = (−90/173.2 + 1)·480 ≈ 231 and ScreenX(−100) ≈ 203.
	/// </summary>
	static float ScreenX(float worldX) => (worldX / (200 * 0.57735f * 1.5f) + 1) * 480;

	[Fact]
	public void TapSelectsAnOpenLevelAndOpensTheLockedDialogOnALockedOne()
	{
		Strip();
		Assert.True(strip.transform.FindChild("Level2").GetComponent<Level>().isLocked);
		Assert.False(strip.transform.FindChild("Level1").GetComponent<Level>().isLocked);
		// Subtracting the template from the LockSprite count leaves 2 locked levels.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("LockSprite").Length - 1);
		// Tapping Level2, which is locked, opens the locked dialog and turns off the Fly button.
		Click(ScreenX(-90), 320);
		Assert.True(strip.LockedDialog.activeSelf);
		Assert.False(strip.FlyButton.GetComponent<DialogButton>().GetActive());
		Click(480, 500);
		Assert.False(strip.LockedDialog.activeSelf);
		GameConstants.levelNo = 5;
		// Tapping Level1 sets the zero-based levelNo to 0 and moves the Hover marker under that
		// tile.
		Click(ScreenX(-100), 320);
		Assert.Equal(0, GameConstants.levelNo);
		Assert.Same(strip.transform.FindChild("Level1"), GameObject.Find("Hover").transform.parent);
	}

	[Fact]
	public void DragScrollsWithinItsLimitsAndSelectsNothing()
	{
		Strip();
		GameConstants.levelNo = 5;
		// A 100-pixel leftward drag moves the strip to between −140 and −130. Because it was a
		// drag, it selects nothing, so levelNo stays 5.
		for (int x = 300; x >= 200; x -= 20) { Host.SetMouse(x, 320, true); Host.Step(); }
		Host.SetMouse(200, 320, false);
		Host.Step();
		Assert.InRange(strip.transform.position.x, -140f, -130f);
		Assert.Equal(5, GameConstants.levelNo);
		// A long leftward drag stops at −178, and a long rightward drag stops at −100.
		for (int x = 300; x >= 0; x -= 50) { Host.SetMouse(x, 320, true); Host.Step(); }
		Assert.Equal(-178f, strip.transform.position.x, 3);
		for (int x = 0; x <= 900; x += 100) { Host.SetMouse(x, 320, true); Host.Step(); }
		Assert.Equal(-100f, strip.transform.position.x, 3);
	}

	[Fact]
	public void FlyLoadsTheGameAndBackReturnsToModeSelection()
	{
		Strip();
		Click(860, 100);
		Assert.True(switcher.loading.activeSelf);
		Assert.Equal(new[] { "Game" }, Host.LoadRequests);
		Click(100, 100);
		Assert.True(switcher.modeSelectionScene.activeSelf);
		Assert.False(switcher.levelSelectionScene.activeSelf);
	}

	[Fact]
	public void UnlockAllPurchaseOpensEveryLevel()
	{
		Strip();
		strip.ShowLockedDialog();
		// The unlock-all purchase opens all 12 levels, removes every LockSprite (the template
		// too), closes the dialog and removes the unlock-all button.
		strip.StoreSuccessfullPurchaseEventListener(".unlockall");
		Host.Step();
		Assert.Equal(12, PlayerPrefs.GetInt("unlockedlevels"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("LockSprite"));
		Assert.False(strip.transform.FindChild("Level3").GetComponent<Level>().isLocked);
		Assert.False(strip.LockedDialog.activeSelf);
		Assert.Null(GameObject.Find("UnlockAllButton"));
	}
}
