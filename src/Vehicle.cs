/*
 * Switches one drivable vehicle on or off as a unit: its control UI, camera, marker arrow, body,
 * and whichever of `VehicleControl` or `DriveScript` it carries. Optional objects are
 * null-checked, but `vehicle` is used directly, so it must be assigned.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour {


	public GameObject controls;
	public GameObject vehicle;
	public GameObject camera;
	public GameObject arrow;
	public Transform[] camView;
	public bool deactiveOnDisable;
	
	public void deactivate(){


		//VehicleController Old
		if(controls){
			controls.SetActive(false);
				}
		//CameraController OLd
		if(camera){
			camera.SetActive(false);
				}
		//Vehicle Old
		if(deactiveOnDisable){
			vehicle.SetActive(false);
				}
		if(arrow){
			arrow.SetActive(false);
		}


		//VehicleController New
			if (vehicle.GetComponent<VehicleControl>()) {
				vehicle.GetComponent<VehicleControl> ().active = false;
				// Both methods clear keyboard input, so input comes from the control UI instead.
				vehicle.GetComponent<VehicleControl> ().useKeyBoard = false;
			}
		//DriveScript New
		if (vehicle.GetComponent<DriveScript>()) {
			print("De-Activating current Drive Script");
			vehicle.GetComponent<DriveScript> ().enabled = false;
			vehicle.GetComponent<DriveScript>().useKeyboard = false;
		}



	}

	public void activate(){

		if (controls) {
			controls.SetActive (true);
		}
		if (camera) {
			camera.SetActive (true);
		}
		if (arrow) {
			arrow.SetActive (true);
		}
			// The body is always shown here, undoing the optional hide in `deactivate`.
			vehicle.SetActive (true);
		
		if (vehicle.GetComponent<VehicleControl>()) {
			vehicle.GetComponent<VehicleControl> ().active = true;
			vehicle.GetComponent<VehicleControl> ().useKeyBoard = false;
		}

		if (vehicle.GetComponent<DriveScript>()) {
			vehicle.GetComponent<DriveScript> ().enabled = true;
			vehicle.GetComponent<DriveScript>().useKeyboard = false;
		}


		
	}


}
