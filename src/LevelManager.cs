/*
 * Runs one level scene. At Start it takes its child objects as the level list, hides them all and
 * shows only the one chosen by GameConstants.levelNo, or by testLevel in test mode. While enabled
 * it listens to Level.levelCompletedEvent, and LevelTime calls levelFailed when time runs out.
 * Both endings store a levelState preference, turn off the current vehicle's controls, make its
 * rigidbody kinematic and show the game-over dialog. On mobile it also closes analytics on pause
 * or quit.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public int testLevel = 1;
	public GameObject[] levels;
	public GameObject gameOverDialouge;
	public Arrow arrowScript;
	public VehicleManager veichleManager;

	GameObject currentLevel;

	void OnApplicationQuit(){
		
				if(  Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer){
						Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
						AGameUtils.closeAnalytics();
		}
	}
	
	void OnApplicationPause(bool pauseStatus){
		
				if(  Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer){
						// On pause, analytics are closed; on resume they are started again only on
						// iPhone, so on Android they stay closed after a pause.
						if(pauseStatus){
								AGameUtils.closeAnalytics();
								
						}else{
								if(  Application.platform == RuntimePlatform.IPhonePlayer ){
										AGameUtils.initAnalytics();
								}
						}
		}
	}
	// Use this for initialization
	void Start () {
		Debug.Log("start called");
		// Replaces whatever array the inspector set, so each direct child counts as a level in
		// sibling order.
		levels = new GameObject[transform.childCount];
		for(int i=0 ; i< transform.childCount;i++){
				
				levels[i] = transform.GetChild(i).gameObject;
				levels[i].SetActive(false );
		}
		ActivateCurrentLevel();


		//Log event/game start
		if(  Application.platform == RuntimePlatform.Android ){
			AGameUtils.logAnalytics("Level_"+GameConstants.levelNo+" Started");
		}
	}

	void OnEnable(){

		Debug.Log("enabled called");
		Level.levelCompletedEvent += this.levelComplete;
	}

	void ActivateCurrentLevel (){
		int levelNo = GameConstants.levelNo;
		Debug.Log("<color=blue>"+levelNo+"</color>");

		if(GameManager.instance.TestMode){
			levelNo = testLevel;
		}
		Debug.Log(PlayerPrefs.GetInt("level"));
		Debug.Log("activating level number:"+levelNo);

		// Level numbers start at 1: levelNo 3 selects levels[2], the third child, so the number
		// must lie between 1 and the child count.
		currentLevel =  levels[levelNo-1];
		currentLevel.SetActive(true);

		
	}


	void setArrow(){
		arrowScript.target = currentLevel.GetComponent<Level>().objectives[0].transform;
	}
	// Update is called once per frame
	void Update () {
	
	}

	void objectiveTriggerCallBack(GameObject obj){
		Debug.Log("LevelManager --> objectiveTriggerCallBack() - objective Name "+ obj.name);

	} 
	
	
	void ObjectiveCompletedCallBack(GameObject obj){
		Debug.Log("LevelManager --> ObjectiveCompletedCallBack() - objective Name "+ obj.name);
	}
	
	
	public void levelComplete(GameObject obj){
		Debug.Log("LevelManager--> Completed");
		PlayerPrefs.SetString("levelState","completed");

		veichleManager.currentVehicle.controls.gameObject.SetActive(false);
		// Making the rigidbody kinematic stops physics from moving the vehicle after the level
		// ends.
		veichleManager.currentVehicle.vehicle.gameObject.rigidbody.isKinematic = true;
		gameOverDialouge.SetActive(true);
	}
	
	
	
	public void levelFailed(GameObject obj){
		PlayerPrefs.SetString("levelState","falied");
		Debug.Log("LevelManager--> failed");

		//deactivate controls
		
		veichleManager.currentVehicle.controls.gameObject.SetActive(false);
		veichleManager.currentVehicle.vehicle.gameObject.rigidbody.isKinematic = true;


		//Show Game Over Dialouge BOX
		gameOverDialouge.SetActive(true);
	}

	void OnDisable(){
		Level.levelCompletedEvent-= this.levelComplete;
	}

	public GameObject getCurrentLevel(){
		return currentLevel;
	}

	public Vehicle GetCurrentVehical(){
		return veichleManager.getCurrentVehicle();
	
	}

}
