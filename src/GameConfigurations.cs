/// <summary>
/// Start-up settings. Three levels are open on a fresh install.
/// </summary>
public static class GameConfigurations
{
	public const int UnlockedLevelsAtStart = 3;
}
