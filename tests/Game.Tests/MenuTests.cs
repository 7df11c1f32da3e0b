/*
 * Checks the splash and loading screens, the main menu and its ad and store handling, the
 * persistent GameManager, mode and level selection, the UI button helpers, and analytics on pause
 * and quit. The checks use log counts, load requests, opened links and PlayerPrefs after simulated
 * time and clicks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
	[Fact]
	public void SplashSetsUpAdsAndLoadsTheMenuAfterThreeSeconds()
	{
		Build(() => Add<SplashScene>("Splash"));
		Assert.Contains("initBanner", Log);
		// The splash initialises the banner and logs four ad loads. The menu, scene "1", loads
		// once three seconds have passed, not at 2.9 seconds.
		Assert.Equal(4, Count(Log, "loadAd"));
		Host.Run(2.9f);
		Assert.Empty(Host.LoadRequests);
		Host.Run(0.1f);
		Assert.Equal(new[] { "1" }, Host.LoadRequests);
	}

	[Fact]
	public void SplashSkipsAdsWhenTheyWereBoughtOff()
	{
		PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
		Build(() => Add<SplashScene>("Splash"));
		// With the remove-ads preference set, no ads line is logged at all.
		Assert.DoesNotContain("[ads]", Log);
	}

	[Fact]
	public void LoadingScreenPulsesItsBlocksAndLoadsTheMenu()
	{
		GameObject[] blocks = null;
		Build(() =>
		{
			var loading = Add<LoadingScript>("Loading");
			blocks = new[] { Obj("b0", loading.gameObject), Obj("b1", loading.gameObject), Obj("b2", loading.gameObject) };
		});
		// The blocks are scaled in turn, so block 0 has moved by 0.4 seconds and block 2 by 1.4
		// seconds.
		Host.Run(0.4f);
		Assert.NotEqual(1f, blocks[0].transform.localScale.x);
		Host.Run(1f);
		Assert.NotEqual(1f, blocks[2].transform.localScale.x);
		Host.Run(3.5f);
		Assert.Empty(Host.LoadRequests);
		// MainMenu is not requested at 4.9 seconds but is by 5.1 seconds.
		Host.Run(0.2f);
		Assert.Equal(new[] { "MainMenu" }, Host.LoadRequests);
	}

	/// <summary>
	/// Places Play at (480, 400) and four link buttons along y 100. The MainMenuManager is given
	/// the remove-ads button and an inactive exit dialog.
	/// </summary>
	MainMenuScript Menu()
	{
		MainMenuScript menu = null;
		Build(() =>
		{
			MainCamera();
			menu = Add<MainMenuScript>("Menu");
			menu.playButton = Button("Play", 480, 400);
			menu.feedback = Button("Feedback", 200, 100);
			menu.moreApps = Button("MoreApps", 380, 100);
			menu.removeAds = Button("RemoveAds", 580, 100);
			menu.restore = Button("Restore", 760, 100);
			menu.clicksound = menu.gameObject.AddComponent<AudioSource>();
			var manager = menu.gameObject.AddComponent<MainMenuManager>();
			manager.removeAds = menu.removeAds.gameObject;
			manager.exitDlg = Obj("ExitDialog", null, false);
		});
		return menu;
	}

	[Fact]
	public void MainMenuButtonsPlayAndOpenTheirLinks()
	{
		var menu = Menu();
		Assert.True(GameManager.isActive);
		Assert.Contains("showAd interstitial-on-start", Log);
		// Feedback and More Apps open their links in click order. Play sounds the click and loads
		// scene "2".
		Click(200, 100);
		Click(380, 100);
		Assert.Equal(new[] { AGameUtils.FEEDBACK_MAIL, AGameUtils.MORE_APPS_URL }, Host.OpenedUrls);
		Click(580, 100);
		Assert.Contains("Remove Ads called", Log);
		Click(480, 400);
		Assert.True(menu.clicksound.isPlaying);
		Assert.Equal(new[] { "2" }, Host.LoadRequests);
	}

	[Fact]
	public void StoreSuccessHidesRemoveAdsAndDropsTheBanner()
	{
		var menu = Menu();
		// A "removeads" purchase saves the preference, hides the button and destroys the banner.
		menu.StoreSuccessfullEventListener("removeads");
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
		Assert.False(menu.removeAds.gameObject.activeSelf);
		Assert.Contains("destroyBanner", Log);
	}

	[Fact]
	public void BoughtMenuHidesRemoveAdsAndShowsNoStartAd()
	{
		PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
		var menu = Menu();
		Assert.False(menu.removeAds.gameObject.activeSelf);
		Assert.DoesNotContain("hideBanner", Log);
	}

	[Fact]
	public void EscapeOpensTheExitDialog()
	{
		Menu();
		Host.SetKey(KeyCode.Escape, true);
		Host.Step();
		Assert.True(Host.FindAny("ExitDialog").activeSelf);
	}

	[Fact]
	public void GameManagerIsOnePersistentInstanceThatCountsLaunchesAndKeepsTheRating()
	{
		Host.AddScene("A", () => { });
		Host.AddScene("B", () => { });
		// Scene 0 is loaded with Start called directly. After a switch to scene 1, the same
		// GameManager instance must remain.
		Host.LoadScene(0);
		var first = GameManager.instance;
		first.Start();
		first.Rateus();
		first.LevelNumber = 4;
		first.IncrementLevel();
		first.TestMode = true;
		Application.LoadLevel(1);
		Host.Step();
		Assert.Same(first, GameManager.instance);
		Assert.True(first);
		// IncrementLevel raised LevelNumber from 4 to 5, and both it and TestMode survive the
		// scene change. The launch count reads 2, and Rateus saved "true".
		Assert.Equal(5, first.LevelNumber);
		Assert.True(first.TestMode);
		Assert.Equal(2, PlayerPrefs.GetInt("gamecountkey"));
		Assert.Equal("true", PlayerPrefs.GetString("Rateuskey"));
	}

	[Fact]
	public void ModeSelectionShowsTheLevelStripLoadsFreeModeAndGoesBack()
	{
		SceneSwitcher switcher = null;
		GameObject mode = null;
		Build(() =>
		{
			MainCamera();
			Add<AudioSource>("ButtonSoundObject");
			switcher = Add<SceneSwitcher>("SceneSwitcher");
			switcher.mainMenuScene = Obj("MainMenuPanel", null, false);
			switcher.levelSelectionScene = Obj("LevelPanel", null, false);
			var selection = Add<ModeSelection>("ModePanel");
			mode = switcher.modeSelectionScene = selection.gameObject;
			selection.CareerModeButton = Button("Career", 300, 300).gameObject;
			selection.FreeModeButton = Button("Free", 600, 300).gameObject;
			selection.BackButton = Button("Back", 100, 100).gameObject;
		});
		// Career mode swaps the mode panel for the level strip. Free mode loads "Game". Back
		// returns to the main menu panel.
		Click(300, 300);
		Assert.Equal(GameMode.CareerMode, GameConstants.CurrentGameMode);
		Assert.False(mode.activeSelf);
		Assert.True(switcher.levelSelectionScene.activeSelf);
		mode.SetActive(true);
		Click(600, 300);
		Assert.Equal(GameMode.FreeMode, GameConstants.CurrentGameMode);
		Assert.Equal(new[] { "Game" }, Host.LoadRequests);
		Click(100, 100);
		Assert.True(switcher.mainMenuScene.activeSelf);
		Assert.False(mode.activeSelf);
	}

	SelectLevel Select()
	{
		SelectLevel select = null;
		Build(() =>
		{
			select = Add<SelectLevel>("SelectLevel");
			// Ten sprite pairs and ten button and lock images, so indices 0–9 match levels 1–10.
			Sprite[] Pictures() => Enumerable.Range(0, 10).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0, 0))).ToArray();
			Image[] Images(string kind) => Enumerable.Range(1, 10).Select(i => Add<Image>(kind + i)).ToArray();
			select.images1 = Pictures();
			select.images2 = Pictures();
			select.levelButtons = Images("Button");
			select.locksPerLevelButton = Images("Lock");
			select.mainImage = Add<Image>("Main");
			select.lockImage = Add<Image>("LockImage");
			select.levelNumber = Add<Image>("Number");
			select.lockDialouge = Obj("LockDialog", null, false);
			select.loading = Obj("Loading", null, false);
			select.objectiveText = Add<Text>("Objective");
			select.asCLick = select.gameObject.AddComponent<AudioSource>();
		});
		return select;
	}

	[Fact]
	public void LevelSelectScreenChangesPicturesAndPlaysAnOpenLevel()
	{
		var select = Select();
		Assert.Contains("showAd interstitial-on-selection", Log);
		// RightButton moves to index 1: its picture and number show, its button turns gray while
		// button 0 turns white, and no lock shows.
		select.RightButton();
		Assert.Same(select.images1[1], select.mainImage.sprite);
		Assert.Same(select.images2[1], select.levelNumber.sprite);
		Assert.Equal(Color.gray, select.levelButtons[1].color);
		Assert.Equal(Color.white, select.levelButtons[0].color);
		Assert.False(select.lockImage.gameObject.activeSelf);
		Assert.False(select.locksPerLevelButton[2].gameObject.activeSelf);
		Assert.Equal("-Take off \n-Land", select.objectiveText.text);
		// After one step, PlayButtonAction(3) shows loading, sets levelNo to 2 and loads scene
		// "3".
		select.PlayButtonAction(3);
		Host.Step();
		Assert.True(select.loading.activeSelf);
		Assert.Equal(2, GameConstants.levelNo);
		Assert.Equal(new[] { "3" }, Host.LoadRequests);
	}

	[Fact]
	public void LockedLevelShowsTheLockAndOpensTheLockDialogOnPlay()
	{
		var select = Select();
		// Level 5 is locked, so the lock images show and play opens the lock dialog instead of
		// loading.
		select.SelectGameLevel(5);
		Assert.True(select.lockImage.gameObject.activeSelf);
		Assert.True(select.locksPerLevelButton[4].gameObject.activeSelf);
		select.PlayButtonAction(3);
		Assert.True(select.lockDialouge.activeSelf);
		Host.Step();
		Assert.Empty(Host.LoadRequests);
		// LeftButton moves back one level, and that level's objective text has three lines.
		select.LeftButton();
		Assert.Equal("-Attach Plane\n-Take off \n-Land", select.objectiveText.text);
		select.LockedOkButton();
		Assert.False(select.lockDialouge.activeSelf);
		// Back loads scene "0" on the following step.
		select.backButtonAction();
		Host.Step();
		Assert.Equal(new[] { "0" }, Host.LoadRequests);
	}

	[Fact]
	public void UIButtonHandlersLoadRateExitAndToggle()
	{
		var helper = Add<UIButtonHelper>("Helper");
		GameObject rate = Obj("Rate"), over = Obj("Over", null, false);
		// Each Load_Level request is recorded after a step, by number or by name.
		helper.Load_Level(2);
		Host.Step();
		helper.Load_Level("Game");
		Host.Step();
		Assert.Equal(new[] { "2", "Game" }, Host.LoadRequests);
		helper.More_Apps("");
		// Rate_Us saves "rated", opens the link, shows the second object and hides the first.
		helper.Rate_Us(rate, over);
		Assert.Equal(new[] { AGameUtils.MORE_APPS_URL, AGameUtils.RATE_US_URL }, Host.OpenedUrls);
		Assert.Equal("rated", PlayerPrefs.GetString("rateUs"));
		Assert.True(over.activeSelf);
		Assert.False(rate.activeSelf);
		helper.SetActive_True(rate);
		Assert.True(rate.activeSelf);
		helper.Exit_No(rate);
		Assert.False(rate.activeSelf);
		helper.Exit_Yes();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void AnalyticsCloseOnPauseAndQuitAndStartAgainWhereTheScriptsSay()
	{
		// On iPhone, the two scripts each log one analytics close on pause and one init on resume.
		Host.SetPlatform(RuntimePlatform.IPhonePlayer);
		Host.Build(() => { Add<AdsLevelSelection>("Ads"); Add<LevelManager>("Levels"); });
		Host.SendPause(true);
		Assert.Equal(2, Count(Log, "[analytics] close"));
		Host.SendPause(false);
		Assert.Equal(2, Count(Log, "[analytics] init"));
		// On Android, resuming adds only one more init. Quitting logs one close per script,
		// bringing the total to 4.
		Host.SetPlatform(RuntimePlatform.Android);
		Host.SendPause(false);
		Assert.Equal(3, Count(Log, "[analytics] init"));
		Application.Quit();
		Assert.Equal(4, Count(Log, "[analytics] close"));
	}
}
