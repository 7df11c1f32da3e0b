/*
 * Holds session-wide game values such as level, vehicle, currency and test mode on one shared
 * component reached through the static instance property. That property uses an existing scene
 * copy first and otherwise builds a persistent object. On Start it reads the unlocked-level count
 * and the rated flag from PlayerPrefs and raises a stored launch counter. Only the rated flag and
 * the counter are written back; level, vehicle and currency live in memory only.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	private static GameManager _instance;
	private int _levelNumber=1;
	private int _vehicleNumber = 1;
	private int _unlockedvehicleNumber=1;
	private int _unlockedLevels = 1;
	private int _currency;
	private int _GameCounter;
	/// <summary>
	/// Reports whether an instance has been resolved yet without creating one, unlike the instance
	/// getter.
	/// </summary>
	public static bool isActive
	{
		get{
			return _instance != null;
		}
	}
	public static GameManager instance
	{
		get{
			if(_instance==null)
			{
				_instance=FindObjectOfType(typeof(GameManager)) as GameManager;
				if(_instance==null)
				{
					GameObject container=new GameObject("_gamemanager");
					// Only a container created here is kept across scene loads; a copy found by
					// FindObjectOfType is used as it is, without this call.
					DontDestroyOnLoad(container);
					_instance=container.AddComponent<GameManager>();
				}
			}
			return _instance;
		}
	}
	private bool _rated;
	private bool _testMode;
	public void Start()
	{
		Debug.Log("GameManager StartCalled From Scene: "+Application.loadedLevelName);
		Debug.Log("Initilizing GameManager");
		LoadPersistentProperties();
	}
	void Update () {
	
	}
	private void LoadPersistentProperties()
	{
		Debug.Log("Loading Persistant Properites of GameManger");
		_unlockedLevels=PlayerPrefs.GetInt("unlockedLevelsKey",GameConfigurations.UnlockedLevelsAtStart);
		// Any stored value other than the exact string true leaves _rated false.
		if(PlayerPrefs.GetString("Rateuskey")=="true")
			_rated=true;
		_GameCounter=PlayerPrefs.GetInt("gamecountkey",0);
		// Each Start adds one and saves at once: a stored 4 becomes 5, so GameCounter includes the
		// current run.
		_GameCounter++;
		PlayerPrefs.SetInt("gamecountkey",_GameCounter);
		PlayerPrefs.Save();
	}
	public void Rateus()
	{
		_rated=true;
		PlayerPrefs.SetString("Rateuskey","true");
		PlayerPrefs.Save();
	}
	public void IncrementLevel()
	{
		_levelNumber++;
	}
	public int LevelNumber
	{
		set{
			_levelNumber=value;
		}
		get{
			return _levelNumber;
		}
	}
	public int VeichleNumber
	{
		
		set{
			_vehicleNumber=value;
		}
		get{
			return _vehicleNumber;
		}
	}
	public int Currency
	{
		
		set{
			_currency=value;
		}
		get{
			return _currency;
		}
	}
	public int GameCounter
	{
		
		get{
			return _GameCounter;
		}
	}
	public bool TestMode
	{
		set{
			_testMode=value;
			
		}
		get{
			return _testMode;
		}
	}
}
