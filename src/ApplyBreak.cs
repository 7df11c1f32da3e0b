/*
 * Brake version of the accelerate button: pressing sets VehicleControl.hudSpeed to -1, and
 * releasing sets it to 0.
 */
using UnityEngine;

public class ApplyBreak : MonoBehaviour {
	
	public VehicleControl driveScript;
	
	// Use this for initialization
	void Start () {
		DialogButton button = gameObject.GetComponent<DialogButton>();
		button.TouchBegin_Click_Event += clickStart;
		// A release outside the button's rect raises no TouchDown, so hudSpeed stays at -1.
		button.TouchDown_Click_Event += clickEnd;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void clickStart(GameObject obj){
		driveScript.hudSpeed = -1.0f;
		Debug.Log("Accelrate Touch Begin");
	}
	
	void clickEnd(GameObject obj){
		driveScript.hudSpeed = 0.0f;	
		Debug.Log(" Accelrate Touch End");
	}
}
