/*
 * Brake or reverse button for the older DriveScript. A press starts the race and engine with
 * accelerator 1 in direction -1, and brakes if busSpeed is above 10. A release cuts the
 * accelerator and frees the brake only below 10, so at exactly 10 the brake state is left
 * unchanged.
 */
using UnityEngine;

public class ApplyBreakOldDriveScript : MonoBehaviour {
	
	public DriveScript driveScript;
	
	// Use this for initialization
	void Start () {
		DialogButton button = gameObject.GetComponent<DialogButton>();
		button.TouchBegin_Click_Event += clickStart;
		button.TouchDown_Click_Event += clickEnd;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void clickStart(GameObject obj){
		driveScript.raceOn=true;
		driveScript.engineStart=1;		
		driveScript.accelerator = 1; 		
		driveScript.acceleratorDirection = -1;
		Debug.Log("Accelrate Touch Begin");
		if(driveScript.busSpeed > 10){
			driveScript.applyBreak();	
		}
		
	}
	
	void clickEnd(GameObject obj){
		driveScript.accelerator = 0; 
		if(driveScript.busSpeed < 10){
			driveScript.releaseBreak();	
		}
		Debug.Log(" Accelrate Touch End");
	}
}
