/*
 * Checks the end-of-level screens: the win/lose dialog and its saved progress, the rating prompt,
 * the pause dialog and the gameplay manager's control switching. Results are read through
 * PlayerPrefs, GameConstants, object active flags, Host.LoadRequests, Host.OpenedUrls and the Log.
 */
using UnityEngine;
using Xunit;

public class EndTests : Scene
{
	GameOverDialouge over;

	/// <summary>
	/// Writes the level result and level number before Build, because the dialog reads them while
	/// the scene starts. Buttons are placed at x 680 (Next), 480 (Restart) and 280 (MainMenu), all
	/// at y 200.
	/// </summary>
	void GameOver(string state, int level)
	{
		PlayerPrefs.SetString("levelState", state);
		GameConstants.levelNo = level;
		Build(() =>
		{
			MainCamera();
			over = Add<GameOverDialouge>("GameOver");
			over.gameObject.AddComponent<AudioSource>();
			over.sucessclip = new AudioClip { name = "win" };
			over.failclip = new AudioClip { name = "lose" };
			over.levelCompleteText = Obj("Complete", over.gameObject);
			// Fail text needs a TextMesh so the loss test can read "Game Over" from it.
			over.levelFailText = Add<TextMesh>("Fail", over.gameObject).gameObject;
			over.normalControls = Obj("Controls");
			over.craneControls = Obj("Crane");
			over.common2d = Obj("Hud");
			over.gameOver = Obj("Panel", over.gameObject);
			over.rateUsDilouge = Obj("RateUs", over.gameObject);
			over.loading = Obj("Loading", over.gameObject, false);
			over.next = Button("Next", 680, 200, over.gameOver);
			over.restart = Button("Restart", 480, 200, over.gameOver);
			over.mainMenu = Button("MainMenu", 280, 200, over.gameOver);
		});
	}

	[Fact]
	public void AWinSavesAndUnlocksTheNextLevelAndNextPlaysIt()
	{
		GameConstants.levelUnlockedNo = 2;
		// Before the win the value is "cb", and afterwards it must read "mo".
		PlayerPrefs.SetString("endAd", "cb");
		// Winning level 2 while 2 is the unlocked level raises both the saved level and the unlock
		// to 3.
		GameOver("completed", 2);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal("mo", PlayerPrefs.GetString("endAd"));
		Assert.True(over.levelCompleteText.activeSelf);
		Assert.True(over.gameOver.activeSelf);
		Assert.False(over.rateUsDilouge.activeSelf);
		Assert.False(over.normalControls.activeSelf);
		Assert.Equal("win", over.audio.clip.name);
		Assert.True(over.audio.isPlaying);
		Assert.Contains("showAd interstitial-on-gameplay-end", Log);
		// Next sets levelNo to 3 and requests scene "3".
		Click(680, 200);
		Assert.True(over.loading.activeSelf);
		Assert.Equal(3, GameConstants.levelNo);
		Assert.Equal(new[] { "3" }, Host.LoadRequests);
		// The dialog is destroyed before a second GameOver so only one dialog reacts. A second win
		// on level 3 pushes the unlock to 4.
		Object.Destroy(over.gameObject);
		GameOver("completed", 3);
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void ReplayingAnOldLevelKeepsTheUnlockAndRestartReplaysIt()
	{
		// Level 1 is below the unlocked level, so UnlockedLevel is never raised and reads 0.
		// levelNo still advances to 2.
		GameOver("completed", 1);
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(2, GameConstants.levelNo);
		// Restart steps levelNo back to 1 and requests scene "3", the same scene Next loads.
		Click(480, 200);
		Assert.Equal(1, GameConstants.levelNo);
		Assert.Equal(new[] { "3" }, Host.LoadRequests);
	}

	[Theory]
	[InlineData(2, "", true)]
	[InlineData(3, "", false)]
	[InlineData(2, "rated", false)]
	public void RatingIsAskedOnEverySecondWinUntilRated(int count, string rated, bool asked)
	{
		PlayerPrefs.SetInt("gpcount", count);
		PlayerPrefs.SetString("rateUs", rated);
		GameOver("completed", 1);
		Assert.Equal(asked, over.rateUsDilouge.activeSelf);
		Assert.Equal(!asked, over.gameOver.activeSelf);
	}

	[Fact]
	public void WinningLevelTenWrapsToLevelOneAndNextGoesToTheLevelSelect()
	{
		// Level 10 wraps to level 1, and Next then loads scene "2" instead of a level.
		GameOver("completed", 10);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, GameConstants.levelNo);
		Click(680, 200);
		Assert.Equal(new[] { "2" }, Host.LoadRequests);
	}

	[Fact]
	public void ALossShowsGameOverHidesNextAndMainMenuLoadsTheLevelSelect()
	{
		// "falied" is the exact string the dialog compares for a loss.
		GameOver("falied", 4);
		Assert.Equal("Game Over", over.levelFailText.GetComponent<TextMesh>().text);
		Assert.True(over.levelFailText.activeSelf);
		Assert.False(over.levelCompleteText.activeSelf);
		Assert.False(over.next.GetActive());
		Assert.False(over.next.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("lose", over.audio.clip.name);
		// Next is hidden and its renderer is off, so a click where it sits loads nothing.
		Click(680, 200);
		Assert.Empty(Host.LoadRequests);
		Click(280, 200);
		// Main menu loads scene "2" and leaves levelNo at 4.
		Assert.Equal(new[] { "2" }, Host.LoadRequests);
		Assert.Equal(4, GameConstants.levelNo);
	}

	[Fact]
	public void WinLosePanelShowsHidesAndSetsItsTexts()
	{
		GameOverDialog dialog = null;
		Build(() =>
		{
			dialog = Add<GameOverDialog>("Dialog");
			foreach (var name in new[] { "gameover_failed_bg", "gameover_complete_bg" }) Obj(name, dialog.gameObject);
			// The button children start disabled, and the dialog finds each child by its name.
			foreach (var name in new[] { "gameover_button_next", "gameover_button_restart" }) Add<DialogButton>(name, dialog.gameObject).enabled = false;
			foreach (var name in new[] { "text_headshot_value", "text_reward_value", "text_target_objective", "text_total_points_value" }) Add<TextMesh>(name, dialog.gameObject);
		});
		GameObject Child(string name) => dialog.transform.FindChild(name).gameObject;
		dialog.Show(true);
		Assert.True(Child("gameover_complete_bg").activeSelf);
		Assert.False(Child("gameover_failed_bg").activeSelf);
		dialog.Show(false);
		Assert.False(Child("gameover_complete_bg").activeSelf);
		Assert.True(Child("gameover_failed_bg").activeSelf);
		dialog.SetHeadshotText(12);
		dialog.SetRewardValue("50");
		dialog.SetTargetObjectiveText("Land");
		dialog.SetTotalPoints("70");
		Assert.Equal("12", Child("text_headshot_value").GetComponent<TextMesh>().text);
		Assert.Equal("Land", Child("text_target_objective").GetComponent<TextMesh>().text);
		Assert.Equal("70", Child("text_total_points_value").GetComponent<TextMesh>().text);
		dialog.Hide();
		Assert.False(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void RateUsChoicesSaveOpenAndShowGameOver()
	{
		RateUsScript rate = null;
		Build(() =>
		{
			MainCamera();
			rate = Add<RateUsScript>("RateUs");
			rate.gameover = Obj("GameOver", null, false);
			rate.ilikeit = Button("ILikeIt", 300, 300);
			rate.notNow = Button("NotNow", 480, 300);
			rate.feedback = Button("Feedback", 660, 300);
		});
		Click(300, 300);
		Assert.Equal("rated", PlayerPrefs.GetString("rateUs"));
		Assert.Equal(new[] { AGameUtils.RATE_US_URL }, Host.OpenedUrls);
		Assert.True(rate.gameover.activeSelf);
		Assert.False(rate.gameObject.activeSelf);
		rate.gameObject.SetActive(true);
		Click(660, 300);
		// Feedback opens the mail link as the second entry in OpenedUrls.
		Assert.Equal(AGameUtils.FEEDBACK_MAIL, Host.OpenedUrls[1]);
		rate.gameObject.SetActive(true);
		rate.gameover.SetActive(false);
		Click(480, 300);
		Assert.True(rate.gameover.activeSelf);
		Assert.False(rate.gameObject.activeSelf);
	}

	/// <summary>
	/// Draws the RateUsDialog from a MonoBehaviour's OnGUI, so the host's GUI pass both draws it
	/// and routes clicks to it.
	/// </summary>
	class DialogDrawer : MonoBehaviour
	{
		public RateUsDialog dialog = new RateUsDialog();
		void OnGUI() => dialog.OnGUI();
	}

	[Fact]
	public void RateUsDialogDrawnFromOnGUIRaisesItsButtonEvents()
	{
		var drawer = Add<DialogDrawer>("Drawer");
		string pressed = "";
		drawer.dialog.RateUs_Button_Sure_OnClick += () => pressed += "sure ";
		drawer.dialog.RateUs_Button_Later_OnClick += () => pressed += "later";
		Host.Step();
		// Before Show, nothing is drawn.
		Assert.Empty(Host.Drawn);
		drawer.dialog.Show();
		Host.Step();
		// After Show, four elements are drawn, and the second is a 480×320 rectangle at (240,
		// 160).
		Assert.Equal(4, Host.Drawn.Count);
		Assert.Equal(new Rect(240, 160, 480, 320), Host.Drawn[1].rect);
		// The y values are written as 640 minus an offset. With 640 − 330 = 310, both clicks land
		// on the same row: the first presses Sure and the second presses Later.
		Click(250, 640 - 330);
		Click(500, 640 - 330);
		Assert.Equal("sure later", pressed);
		drawer.dialog.Hide();
		Host.Step();
		Assert.Empty(Host.Drawn);
	}

	[Fact]
	public void PauseStopsTimeAndOpensTheDialogWhoseButtonsResumeRestartAndLeave()
	{
		PauseScipt pause = null;
		GamePlayManager play = null;
		Build(() =>
		{
			MainCamera();
			play = Add<GamePlayManager>("Play");
			play.vmgr = Levels().veichleManager;
			// The pause button sits at (900, 600). The dialog's buttons are stacked at x 480:
			// Resume at y 400, Restart at 300 and Menu at 200.
			pause = Button("Pause", 900, 600).gameObject.AddComponent<PauseScipt>();
			pause.gamePlayManager = play;
			var dialog = Add<PauseDialouge>("PauseDialog");
			dialog.gameObject.SetActive(false);
			pause.pauseDialouge = dialog.gameObject;
			dialog.pauseScript = pause;
			dialog.loading = Obj("Loading", null, false);
			dialog.resumeButton = Button("Resume", 480, 400);
			dialog.restart = Button("Restart", 480, 300);
			dialog.mainMenu = Button("Menu", 480, 200);
		});
		Click(900, 600);
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.pauseDialouge.activeSelf);
		Assert.True(play.gameIsPaued);
		Click(480, 400);
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.pauseDialouge.activeSelf);
		Assert.False(play.gameIsPaued);
		// Two presses on pause open the dialog and then close it again, so time runs at 1.
		Click(900, 600);
		Click(900, 600);
		Assert.Equal(1, Time.timeScale);
		Click(900, 600);
		// Restart loads scene "3" with time back at 1. The menu button then adds "1", giving the
		// two load requests asserted below.
		Click(480, 300);
		Assert.Equal(1, Time.timeScale);
		Click(480, 200);
		Assert.Equal(new[] { "3", "1" }, Host.LoadRequests);
	}

	[Fact]
	public void GamePlayManagerSwitchesTheVehicleControlsWithPause()
	{
		GamePlayManager play = null;
		AudioSource sound = null;
		Build(() =>
		{
			play = Add<GamePlayManager>("Play");
			play.vmgr = Levels().veichleManager;
			sound = play.vmgr.getCurrentVehicle().vehicle.AddComponent<AudioSource>();
			// The vehicle's sound starts disabled. The assertion below expects starting gameplay
			// to enable it.
			sound.enabled = false;
		});
		Assert.True(sound.enabled);
		Assert.True(GameManager.instance.TestMode);
		Assert.Contains("hideBanner True", Log);
		// Pausing hides the current vehicle's controls and mutes its sound. Resuming restores
		// both.
		play.PauseGame();
		Assert.False(play.vmgr.getCurrentVehicle().controls.activeSelf);
		Assert.True(play.gameIsPaued);
		Assert.False(sound.enabled);
		play.ResumeGame();
		Assert.True(play.vmgr.getCurrentVehicle().controls.activeSelf);
		Assert.True(sound.enabled);
	}
}
