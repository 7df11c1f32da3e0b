/*
 * Runs one flight level of the aircraft game: it places the aircraft on a level's start path,
 * turns on that level's objective and hurdles, and releases the aircraft when the fly button is
 * pressed. Hurdle hits come in through CheckMissionStat, which compares each hit with the level's
 * expected sequence, adds coins and ends the attempt. On success or failure it calls
 * MissionComplete or MissionFailed by name two seconds later; both freeze and reset the aircraft.
 * Shared game state lives in the static GameConstants (level number, game-over and crash flags,
 * coin total). Coins and unlocked levels are saved to PlayerPrefs.
 */
using UnityEngine;
using System;
public class AirCraftHandler : MonoBehaviour
{
	public GameObject LEngine;
	public GameObject REngine;
	Engine LEngineScript;
	Engine REngineScript;
	public GameObject FrontWing;
	public GameObject FrontWing2;
	public GameObject BackWing;
	public GameObject BackWing2;
	ControlSurface FrontWingScript;
	ControlSurface FrontWingScript2;
	ControlSurface BackWingScript;
	ControlSurface BackWingScript2;
	Aircraft aircraftScript;
	/// <summary>
	/// Counter that no code here reads or changes.
	/// </summary>
	int adShowCount=1;
	public GameObject enableOnCrash;
	GameObject CameraButton;
	/// <summary>
	/// One entry per level; each levelValues array is the ordered list of hurdle codes the player
	/// must hit.
	/// </summary>
	MissionLevels[] missionArray;
	public Transform [] levelsArray;
	/// <summary>
	/// Position within the current level's levelValues; ResetAirCraft puts it back to zero.
	/// </summary>
	int missionIndex;
	/// <summary>
	/// Coins earned in the current attempt; the button handlers clear it before a new attempt.
	/// </summary>
	int currentCoins;
	AudioSource RingpassAudioSource;
	public AudioClip RingpassAudioClip;
	public GameObject ratingDialog;
	private DialogButton button_likeit = null;
	private DialogButton button_notnow = null;
	private DialogButton removeAdsButton = null;
	private Camera OuterCamera;
	private Camera InsideCamera;
	private Camera CrashCamera;
	/// <summary>
	/// Mirrors whether the inside camera is on; CameraButton_OnClick flips it.
	/// </summary>
	private bool camSwitchFlag=false;
	private SteerableNosewheel frontWheel;
	
	public Transform[] paths;
	public DialogButton FlyButton;
	private GameObject selectedObjective;
	private GameObject selectedObjectiveHurdles;
	private GameObject RadarCamera;
	
	private Sensor sensor;
	private Vector3 MissionStatsDisplayMessageOldPosition;
	
	/// <summary>
	/// Looks up every cached reference that is still null and leaves found ones alone, so calling
	/// it every frame from Update only costs lookups once objects are missing. The ring-pass audio
	/// source is created only in the same pass that finds the radar camera.
	/// </summary>
	private void loadReferences()
	{
		if(sensor==null)
			sensor=GameObject.Find("Sensor").GetComponent<Sensor>();
		
		if(OuterCamera==null)
		{
			OuterCamera=GameObject.Find("Camera").GetComponent<Camera>();
		}
		if(InsideCamera==null)
		{		
			InsideCamera=GameObject.Find("InsideCamera").GetComponent<Camera>();		
		}
		if(frontWheel==null)
		{
			frontWheel=GameObject.Find("WheelFront").GetComponent<SteerableNosewheel>();
		}
		if(CrashCamera==null)
		{
			CrashCamera=GameObject.Find("CrashCamera").GetComponent<Camera>();		
			CrashCamera.enabled=false;
		}
		if(this.RadarCamera==null)
		{		
			this.RadarCamera = GameObject.Find("RadarCamera");
			
			
			if(RingpassAudioClip!=null)
			{
				RingpassAudioSource=CreateAudioSource(RingpassAudioClip);
			}
		}
		
		if(LEngineScript==null)
		{		
			LEngineScript = LEngine.GetComponent<Engine>();
		}
		
		if(REngineScript==null)
		{		
			REngineScript = REngine.GetComponent<Engine>();
		}
		
		if(FrontWingScript==null)
		{		
			FrontWingScript = FrontWing.GetComponent<ControlSurface>();
		}
		
		if(BackWingScript==null)
		{		
			BackWingScript = BackWing.GetComponent<ControlSurface>();
		}
		
		if(FrontWingScript2!=null)
		{		
			FrontWingScript2=FrontWing2.GetComponent<ControlSurface>();
		}	
			
		if(BackWingScript2==null)
		{		
			BackWingScript2=BackWing2.GetComponent<ControlSurface>();
		}
		
		if(aircraftScript==null)
		{		
			aircraftScript = transform.root.GetComponent<Aircraft>();
		}
		if(CameraButton==null)
		{		
			CameraButton=GameObject.Find("CameraButton");
		}

	}	

	// Use this for initialization
	void Start ()
	{	Time.timeScale = 1;		
		// GameConstants is cleared before the saved coin total is read, so the value loaded from
		// PlayerPrefs is not wiped.
		GameConstants.Reset();
		
		GameConstants.totalCoins=PlayerPrefs.GetInt("totalcoins");
		// Starts the countdown at five minutes and zero seconds, read by CalculateTime.
		mm = 5;
		ss = 0;
		
		sensor=GameObject.Find("Sensor").GetComponent<Sensor>();
		OuterCamera = GameObject.Find("Camera").GetComponent<Camera>();
		
		
		InsideCamera = GameObject.Find("InsideCamera").GetComponent<Camera>();
		
		
		frontWheel=GameObject.Find("WheelFront").GetComponent<SteerableNosewheel>();
		
		
		
		if(ratingDialog!=null)
		{
			GameObject.Find("button_likeit").GetComponent<DialogButton>().TouchDown_Click_Event+= this.likeItButton_OnClickListener;
			GameObject.Find("button_notnow").GetComponent<DialogButton>().TouchDown_Click_Event+=this.notNowButton_OnClickListener;
			
			ratingDialog.SetActive(false);
		}
		
		CrashCamera = GameObject.Find("CrashCamera").GetComponent<Camera>();
		CrashCamera.enabled=false;
		this.RadarCamera = GameObject.Find("RadarCamera");
		
		if(RingpassAudioClip!=null)
		{
			RingpassAudioSource=CreateAudioSource(RingpassAudioClip);
		}
		
		LEngineScript = LEngine.GetComponent<Engine>();
		
		
		REngineScript = REngine.GetComponent<Engine>();
		
		
		FrontWingScript = FrontWing.GetComponent<ControlSurface>();
		
		
		BackWingScript = BackWing.GetComponent<ControlSurface>();
		
		FrontWingScript2=FrontWing2.GetComponent<ControlSurface>();
		
		BackWingScript2=BackWing2.GetComponent<ControlSurface>();
		
		
		aircraftScript = transform.root.GetComponent<Aircraft>();
		
		CameraButton=GameObject.Find("CameraButton");
		CameraButton.GetComponent<DialogButton>().TouchDown_Click_Event+=CameraButton_OnClick;		
		FlyButton.TouchDown_Click_Event+=FlyButton_OnClick;
		// Outside career mode the mission table is built and the first level is loaded. Indices 0
		// to 11 are written, so GameConstants.totalLevels must be at least 12. Career mode does
		// nothing more here.
		if(GameConstants.CurrentGameMode!=GameMode.CareerMode)
		{missionArray=new MissionLevels[GameConstants.totalLevels];
		
			for(int i=0;i<missionArray.Length;i++)
			{
				missionArray[i]=new MissionLevels();
			}
			// Positive codes must be hit in order. Negative codes may be hit in any order, as long
			// as they appear in the list.
			missionArray[0].levelValues = new int[]{2};
			missionArray[1].levelValues = new int[]{1,1};
			missionArray[2].levelValues = new int[]{2,2,5};
			missionArray[3].levelValues = new int[]{1,1,1,1,5};
			missionArray[4].levelValues = new int[]{2,2,2,2,5};
			
			missionArray[5].levelValues = new int[]{-2,-2,-2,-2,-1,-1,5};
			missionArray[6].levelValues = new int[]{-1,-2,-3,5};
			missionArray[7].levelValues = new int[]{-2,-2,-3,-3,-1,-1,5};
			missionArray[8].levelValues = new int[]{-3,-3,-3,-3,-3,7};
			missionArray[9].levelValues = new int[]{-3,-3,-2,-2,-1,7};
			missionArray[10].levelValues = new int[]{-3,-3,-3,-3,-3,-3,-3,7};
			missionArray[11].levelValues = new int[]{-2,-2,-2,-1,-1,-1,-1,7};
			HideControls(false);
			MoveToNextLevel();
		}
		else
		{
			
		}
	}
	
	public void AdjustCrashCamera()
	{	
		// The camera starts from the main camera's position and turns toward the aircraft. It then
		// moves 10 up and 30 back along its own axes and aims at the aircraft again, so it frames
		// the crash from behind and above.
		if((CrashCamera!=null))
		{
			CrashCamera.transform.position=Camera.main.transform.position;
			CrashCamera.transform.LookAt(transform);
			CrashCamera.transform.Translate(0,10,-30);
			
			
			CrashCamera.transform.LookAt(transform);
		}
	}

	void Update ()
	{
		
		if(aircraftScript==null)
		{		
			aircraftScript = transform.root.GetComponent<Aircraft>();
		}
		
		loadReferences();
	}
	
	int ss;
	int mm;
	int seconds;
	
	/// <summary>
	/// When the seconds equal `seconds` and minutes remain, 60 seconds are borrowed from the
	/// minutes. For example, mm=5, ss=0, seconds=0 gives ss=60, mm=4. At mm=0 it returns without
	/// changing anything.
	/// </summary>
	public void CalculateTime()
	{
		
		
		if(ss-seconds==0)
		{
			if(mm!=0)
			{
				ss=ss+60;
				mm--;
			}
			else
			{
				return; 
			}
				
		}
		
		
	}
	
	/// <summary>
	/// Only acts in career mode, and passes the flag straight to SetActive on the current
	/// objective.
	/// </summary>
	public void HideControls(bool hideThem)
	{
		if(selectedObjective!=null)
		{
			if(GameConstants.CurrentGameMode==GameMode.CareerMode)
			{
				selectedObjective.SetActive(hideThem);
			}
		}
	}
	/// <summary>
	/// Indexes paths and levelsArray by GameConstants.levelNo, so both need an entry for every
	/// level. Each level object needs at least two children: child 0 holds the hurdles and child 1
	/// the objective.
	/// </summary>
	public void MoveToNextLevel()
	{
		this.transform.root.position=paths[GameConstants.levelNo].position;
		this.transform.root.rotation=paths[GameConstants.levelNo].rotation;
		levelsArray[GameConstants.levelNo].gameObject.SetActive(true);
		selectedObjective=levelsArray[GameConstants.levelNo].GetChild(1).gameObject;
		selectedObjectiveHurdles=levelsArray[GameConstants.levelNo].GetChild(0).gameObject;
		selectedObjective.SetActive(true);
		// Turns every hurdle child back on so the whole course is present again when a level is
		// replayed.
		for(int i=selectedObjectiveHurdles.transform.childCount,j=0;j<i;j++)
		{
			selectedObjectiveHurdles.transform.GetChild(j).gameObject.SetActive(true);
		}
		sensor.ResetAdjustments();
		
		
	}
	
	
	
	public void FlyButton_OnClick(GameObject sender)
	{		
		// Releases the aircraft to physics; until this point the body stays kinematic and does not
		// move.
		aircraftScript.rigidbody.isKinematic=false;
		FlyButton.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Ignored once the game is over and in career mode. Codes 5, 6 and 7 that don't match the
	/// expected value are only logged. Any other mismatch fails the level.
	/// </summary>
	public void CheckMissionStat(int hurdleIndex)
	{ 
		if(!GameConstants.isGameOver)
		{
			if(GameConstants.CurrentGameMode!=GameMode.CareerMode)
			{
				Debug.Log("Value: "+missionArray[GameConstants.levelNo].levelValues[missionIndex]+" Hit: "+ hurdleIndex+" I: "+missionIndex);
				if(hurdleIndex<0)
				{
					bool listed=false;
					// A negative code counts only if it appears anywhere in the level's list. An
					// unlisted negative hit is ignored without failing the level.
					for(int k=0;k<missionArray[GameConstants.levelNo].levelValues.Length;k++)
					{
						if(missionArray[GameConstants.levelNo].levelValues[k]==hurdleIndex)
						{
							listed=true;
							break;
						}
					}
					if(listed)
					{
						missionIndex++;
						CalculateScore(hurdleIndex);
					}
				}
				else if(missionArray[GameConstants.levelNo].levelValues[missionIndex]!=hurdleIndex)
				{ 
					if((hurdleIndex!=5)&&(hurdleIndex!=6)&&(hurdleIndex!=7))
					{
						Debug.Log("Mission Failed ");
						ShowMissionStatMessage("Level Failed", "MissionFailed");
					}
					else if(hurdleIndex==5)
					{
						Debug.Log("Landing Completed But Failed ");
					}
					else if(hurdleIndex==6)
					{
						Debug.Log(" FLight Take Off");
					}
					else if(hurdleIndex==7)
					{
						Debug.Log(" Landing on Ship But Failed");
					}
					
				}
				else
				{
			
					RingpassAudioSource.Play();
					missionIndex++;
					// Completion is checked only here, after a matching hit. For level 2, {2,2,5}
					// earns 15+15+20 = 50 coins.
					CalculateScore(hurdleIndex);
					// Only here are coins added to the total, the next level unlocked (levelNo+1,
					// never lowered) and both saved.
					if(missionIndex>=missionArray[GameConstants.levelNo].levelValues.Length)
					{		
						GameConstants.totalCoins+=currentCoins;				
						GameConstants.isGameOver=true;			
						if(GameConstants.levelNo+1>PlayerPrefs.GetInt("unlockedlevels"))
							PlayerPrefs.SetInt("unlockedlevels",GameConstants.levelNo+1);	
						PlayerPrefs.SetInt("totalcoins",GameConstants.totalCoins);
						PlayerPrefs.Save ();
						Debug.Log("Game Mission Completed ");
						ShowMissionStatMessage("Level Completed", "MissionComplete");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Works on the absolute value, so -2 and 2 both give 15. Codes with no case, such as 4 and 6,
	/// add nothing.
	/// </summary>
	public void CalculateScore(int index)
	{
		switch(Mathf.Abs(index))
		{
			case 1:
				currentCoins+=10;
				break;			
			case 2:
				currentCoins+=15;
				break;
			
			case 3:
				currentCoins+=20;
				break;
			
			case 5:
				currentCoins+=20;
				break;
			
			case 7:
				currentCoins+=25;
				break;
		}
	}
	
	
	public void CameraButton_OnClick(GameObject sender)
	{
		camSwitchFlag=!camSwitchFlag;
		InsideCamera.enabled=camSwitchFlag;		
	}
	
	/// <summary>
	/// Stops the aircraft and makes it kinematic so it stays put. It turns both engines off with
	/// zero thrust and RPM, returns to the current level's start path and centres the control
	/// surfaces and nose wheel. Coins are not touched.
	/// </summary>
	public void ResetAirCraft()
	{
		mm=5;
		ss=0;
		if(!aircraftScript.rigidbody.isKinematic)
		{
			aircraftScript.rigidbody.velocity=new Vector3(0,0,0);
		}
		aircraftScript.rigidbody.isKinematic=true;
		REngineScript.SetEngineState(Engine.EngineState.Off);
		LEngineScript.SetEngineState(Engine.EngineState.Off);
		
		REngineScript.velocityValue = 0;
		LEngineScript.velocityValue = 0;
		REngineScript.Thrust=new Vector3(0,0,0);
		LEngineScript.Thrust=new Vector3(0,0,0);
		REngineScript.CurrentRPM=0;
		LEngineScript.CurrentRPM=0;
		
		this.transform.root.position=paths[GameConstants.levelNo].position;
		this.transform.root.rotation=paths[GameConstants.levelNo].rotation;
		SetFrontWingRotation(0);
		SetBackWingRotation(0);
		frontWheel.steerInputValue=0f;
		missionIndex=0;
	}
	
	/// <summary>
	/// callbackMethodName is passed to Invoke, so it must name a method on this component, such as
	/// MissionComplete or MissionFailed.
	/// </summary>
	public void ShowMissionStatMessage( string message, string callbackMethodName)
	{	
		if(GameConstants.isCrashed)
		{
			
			CrashCamera.enabled=true;	
			AdjustCrashCamera();	
			enableOnCrash.SetActive(true);
		}
		CalculateGameOverCredentials();		
		// The message stays for two seconds; then the callback resets the aircraft.
		Invoke(callbackMethodName, 2f);
	}
	
	public void HideMissionStatMessage(string callbackMethodName)
	{
		
	}
	
	public void MissionComplete()
	{
		
		Debug.Log("Mission Completed Called ");
		if(CrashCamera!=null)
			CrashCamera.enabled=false;
		// Counts completions. When the count reaches 2, the rating dialog opens and the count goes
		// back to 0.
		PlayerPrefs.SetInt("rateus",PlayerPrefs.GetInt("rateus",0)+1);
		if((PlayerPrefs.GetInt("rateus",0)==2)&&(PlayerPrefs.GetInt("rateus",0)!=-1))
		{
			EnableButtons(false);
			ratingDialog.SetActive(true);
			PlayerPrefs.SetInt("rateus",0);
		}
		// Hides the whole level object, which is the parent of the objective.
		selectedObjective.transform.parent.gameObject.SetActive(false);
		FlyButton.gameObject.SetActive(false);
		
		ResetAirCraft();
		
		GameConstants.isGameOver=true;
		GameConstants.isCrashed=false;
		
		PlayerPrefs.Save();
		
		HideControls(false);
		
	}
	
	public void MissionFailed()
	{
		Debug.Log("Mission Failed ");
		GameConstants.isGameOver=true;
		HideControls(false);
		if(CrashCamera!=null)
			CrashCamera.enabled=false;
		// Turns on children 1 to 4 of the aircraft root, and the first child of child 3, so the
		// root needs at least five children.
		this.transform.root.rigidbody.drag=0.055f;
		this.transform.root.GetChild(1).gameObject.SetActive(true);
		this.transform.root.GetChild(2).gameObject.SetActive(true);
		this.transform.root.GetChild(3).GetChild(0).gameObject.SetActive(true);
		this.transform.root.GetChild(4).gameObject.SetActive(true);
		
		
		if(GameConstants.CurrentGameMode!=GameMode.CareerMode)
		{
			selectedObjective.SetActive(false);
			FlyButton.gameObject.SetActive(false);
		}
		ResetAirCraft();
	}
	
	void CallingAds()
	{
		
	}
	
	public void CalculateGameOverCredentials()
	{
		
		
	}
	
	public void likeItButton_OnClickListener(GameObject sender)
	{
		ratingDialog.SetActive(false);
		EnableButtons(true);
		// Stores -1 under "rateus" before opening the rating link.
		PlayerPrefs.SetInt("rateus",-1);
		PlayerPrefs.Save();
		AGameUtils.rateUsLink();
	}
	
	public void notNowButton_OnClickListener(GameObject sender)
	{
		ratingDialog.SetActive(false);
		EnableButtons(true);
		PlayerPrefs.SetInt("rateus",0);
		PlayerPrefs.Save();
		if((Application.platform==RuntimePlatform.Android)||(Application.platform == RuntimePlatform.IPhonePlayer))
		{
			
			AGameUtils.logAnalytics("Not Now Button Click");     
		}
	}
	
	public void EnableButtons(bool val)
	{
		
	}
	public void PauseButton_OnClick(GameObject sender)
	{	
		
		// A time scale of zero stops physics and scaled time until Resume or Menu sets it back to
		// 1.
		Time.timeScale=0;
		if((GameConstants.isAdsEnabled)&&(Application.platform!=RuntimePlatform.Android)&&(Application.platform == RuntimePlatform.IPhonePlayer))
		{
			
		}
	}
	
	public void MenuButton_OnClick(GameObject sender)
	{		
		// Time.timeScale is global and carries over into the next scene, so it is restored before
		// loading the menu.
		Time.timeScale=1;
		Application.LoadLevel("MainMenu");
		
	}
	
	public void ResumeButton_OnClick(GameObject sender)
	{				
		Time.timeScale=1;		
		
	}
	
	
	public void GameOver_NextButton_OnClick(GameObject sender)
	{
		
		Time.timeScale=1;		
		GameConstants.Reset();
		// Advances to the next level but stops at the last one. With 12 levels, levelNo 11 stays
		// 11.
		if(GameConstants.levelNo<(GameConstants.totalLevels-1))
			GameConstants.levelNo++;
		if(GameConstants.isAdsEnabled)
		{			
			CallingAds();
		}
		currentCoins=0;
		
		GameObject.Find("Sensor").GetComponent<Sensor>().Reset();		
		FlyButton.gameObject.SetActive(true);
		HideControls(false);
		MoveToNextLevel();
	}
	
	public void RestartButton_OnClick(GameObject sender)
	{
		Time.timeScale=1;		
		GameConstants.Reset();
		GameObject.Find("Sensor").GetComponent<Sensor>().Reset();
		
		currentCoins=0;
		if(GameConstants.isAdsEnabled)
		{			
			CallingAds();
		}
		// Outside career mode the same level is reloaded and waits for the fly button. In career
		// mode the aircraft is released straight away.
		if(GameConstants.CurrentGameMode!=GameMode.CareerMode)
		{
			ResetAirCraft();			
			FlyButton.gameObject.SetActive(true);
			HideControls(false);
			MoveToNextLevel();
		}
		else
		{
			ResetAirCraft();
			aircraftScript.rigidbody.isKinematic=false;
			HideControls(true);
		}
				
	}
	
	public int GetAltitude()
	{
		// The cast truncates toward zero, so 12.9 becomes 12.
		return (int)aircraftScript.GetAltitude();
	}		
	
	/// <summary>
	/// Both engines always get the same input, so thrust stays symmetric.
	/// </summary>
	public void SetEnginePower(float input)
	{
		LEngineScript.engineInputValue = input;
		REngineScript.engineInputValue = input;
	}
	
	/// <summary>
	/// The same value drives both front surfaces and the nose wheel, so ground steering follows the
	/// stick.
	/// </summary>
	public void SetFrontWingRotation(float val)
	{
		this.FrontWingScript.wingInputValue = val;
		FrontWingScript2.wingInputValue = val;
		frontWheel.steerInputValue=val;
	}
	
	public void SetBackWingRotation(float val)
	{
		this.BackWingScript.wingInputValue = val;
		// The second back surface gets the negated value, so the pair deflects in opposite
		// directions.
		BackWingScript2.wingInputValue = -val;
	}
	
	
	
	bool isInBounds(Rect rect, Vector2 position)
	{       
	    
		// Flips y because Input positions count from the bottom of the screen and GUI rects from
		// the top. With Screen.height 480, y=100 becomes 380.
		Vector2 position2 = new Vector2(position.x, Screen.height - position.y);
        return rect.Contains(position2);
  	}
	
	/// <summary>
	/// Adds a new AudioSource component on each call. The source neither plays on awake nor loops,
	/// so it sounds only when Play is called.
	/// </summary>
	public AudioSource CreateAudioSource(AudioClip clip)
	{
		AudioSource result=gameObject.AddComponent<AudioSource>();
		result.clip=clip;
		result.playOnAwake=false;
		result.loop=false;
		result.rolloffMode=AudioRolloffMode.Linear;
		result.Stop();
		return result;
	}
	private Timer CreateTimer(int delay)
	{
		// Clones the scene object named "Timer", so that object must exist.
		GameObject timer=(GameObject)Instantiate(GameObject.Find("Timer").gameObject, Vector3.zero, Quaternion.identity);
		Timer timerScript=(Timer)timer.GetComponent("Timer");
		timerScript.SetTimeDuration(delay);
		return timerScript;		
	}
}
