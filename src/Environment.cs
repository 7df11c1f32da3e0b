/// <summary>
/// The level's time of day and weather. A change of CurrentEnvironment raises
/// EnvoirnmentStateChangeEvent, which LightSwitcher hears.
/// </summary>
public static class Environment
{
	public enum EnvironmentStates { day, night, nightFoggy }

	public static event System.Action<EnvironmentStates> EnvoirnmentStateChangeEvent;

	private static EnvironmentStates current = EnvironmentStates.day;

	public static EnvironmentStates CurrentEnvironment
	{
		get { return current; }
		set
		{
			if (current == value)
				return;
			current = value;
			if (EnvoirnmentStateChangeEvent != null)
				EnvoirnmentStateChangeEvent(value);
		}
	}
}
