/// <summary>
/// Two play modes, chosen by ModeSelection and stored in GameConstants.CurrentGameMode.
/// </summary>
public enum GameMode
{
	FreeMode,
	CareerMode
}
