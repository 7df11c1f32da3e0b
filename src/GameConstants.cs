/// <summary>
/// State shared across scenes: the level played and unlocked, the mode, and the flags of the run.
/// </summary>
public static class GameConstants
{
	public static int levelNo = 1;
	public static int levelUnlockedNo = GameConfigurations.UnlockedLevelsAtStart;
	public static string remove_Ads_Preference_Tag = "removeads";
	public static GameMode CurrentGameMode = GameMode.FreeMode;
	public static bool isGameOver;
	public static bool isCrashed;
	public static bool isGamePaused;
	public static bool isAdsEnabled = true;
	public static int totalCoins;
	/// <summary>The aircraft's mission table holds twelve levels.</summary>
	public static int totalLevels = 12;

	/// <summary>
	/// Clears what a new run must clear; the coins stay.
	/// </summary>
	public static void Reset()
	{
		isGameOver = false;
		isCrashed = false;
		isGamePaused = false;
	}
}
