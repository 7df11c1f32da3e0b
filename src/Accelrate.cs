/*
 * Pressing this DialogButton sets the VehicleControl's hudSpeed to 1, and releasing it sets
 * hudSpeed back to 0.
 */
using UnityEngine;

public class Accelrate : MonoBehaviour {
	
	public VehicleControl driveScript;
	
	// Use this for initialization
	void Start () {
		DialogButton button = gameObject.GetComponent<DialogButton>();
		button.TouchBegin_Click_Event += clickStart;
		// TouchDown fires only on a release inside the button, so sliding off before letting go
		// leaves hudSpeed at 1.
		button.TouchDown_Click_Event += clickEnd;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void clickStart(GameObject obj){
		driveScript.hudSpeed = 1.0f;		
		Debug.Log("Accelrate Touch Begin");
	}
	
	void clickEnd(GameObject obj){
		driveScript.hudSpeed = 0.0f;	
		Debug.Log(" Accelrate Touch End");
	}
}
