/// <summary>
/// Wraps an int array; GetLevelValue returns an entry, or -1 when the array is null.
/// </summary>
public class MissionLevels
{
	public int[] levelValues;
	public  int GetLevelValue(int index)
	{
		if (levelValues != null) 
		{
			return levelValues[index];
			
		}
		return -1;
	}
}
