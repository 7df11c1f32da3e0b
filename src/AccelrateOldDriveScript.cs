using UnityEngine;

public class AccelrateOldDriveScript : MonoBehaviour {
	
	public DriveScript driveScript;
	
	// Use this for initialization
	void Start () {
		DialogButton button = gameObject.GetComponent<DialogButton>();
		button.TouchBegin_Click_Event += clickStart;
		button.TouchDown_Click_Event += clickEnd;
		button.TouchDrag_Click_Event += clickEnd;    //this is used to restore from down to up state generated due slidein Or out of button by user
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Pressing also starts the race and the engine, so the first touch of either pedal begins
	/// driving.
	/// </summary>
	void clickStart(GameObject obj){
		driveScript.raceOn=true;
		driveScript.engineStart=1;		
		driveScript.accelerator = 1; 
		driveScript.acceleratorDirection = 1;
		
		// Above speed 10, pressing applies the brake. On release, the brake is let go only below
		// 10.
		if(driveScript.busSpeed > 10){
			driveScript.applyBreak();	
		}
		
		Debug.Log("Accelrate Touch Begin");
	}
	
	void clickEnd(GameObject obj){
		driveScript.accelerator = 0; 
		if(driveScript.busSpeed < 10){
			driveScript.releaseBreak();	
		}
		Debug.Log(" Accelrate Touch End");
	}
}
