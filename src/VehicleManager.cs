/*
 * Chooses which vehicle from `vehicleList` the player drives. `Start` first deactivates every
 * vehicle, then picks an index from the level number and activates that vehicle alone. `Update`
 * copies the chosen entry into `currentVehicle` every frame.
 */
using UnityEngine;

public class VehicleManager : MonoBehaviour {

	public Vehicle[] vehicleList;
	/// <summary>
	/// Must be a valid index into `vehicleList`, otherwise every lookup throws.
	/// </summary>
	int currentVehiclenumber=0;
	public Vehicle currentVehicle;

	public int testVehicle;

	// Use this for initialization
	void Start () {
		for (int i=0; i<vehicleList.Length; i++) {
			vehicleList[i].deactivate();
		}
		setCurrentValue ();
		activateCurrentVehicle ();
	}
	




	// Update is called once per frame
	void Update () {
		currentVehicle = vehicleList [currentVehiclenumber];
	}



	void setCurrentValue(){

		// Level numbers outside 1 to 12 leave the index at its previous value, initially 0.
		switch(GameConstants.levelNo){
			case 1:
				currentVehiclenumber=6;
			break;
			case 2:
				currentVehiclenumber=6;
				break;
			case 3:
				currentVehiclenumber=2;
				break;
			case 4:
				currentVehiclenumber=2;
				break;
			case 5:
				currentVehiclenumber=6;
				break;
			case 6:
				currentVehiclenumber=0;
				break;
			case 7:
				currentVehiclenumber=7;
				break;
			case 8:
				currentVehiclenumber=1;
				break;
			case 9:
				currentVehiclenumber=5;
				break;
			case 10:
				currentVehiclenumber=7;
				break;
			case 11:
				currentVehiclenumber=6;
				break;
			case 12:
				currentVehiclenumber=8;
				break;
		}

		// Test mode overrides the level choice with the index from the inspector.
		if (GameManager.instance.TestMode) {
			currentVehiclenumber = testVehicle;
		}

	}

	void deActivateCurrentVehicle(){
		vehicleList [currentVehiclenumber].deactivate ();
	}


	void activateCurrentVehicle(){
		vehicleList [currentVehiclenumber].activate ();
	}

	/// <summary>
	/// Toggles only the control UI and `VehicleControl`, setting keyboard input to the opposite
	/// state; this requires that component to be present.
	/// </summary>
	void activateCurrentVehicle(bool activate){
		vehicleList [currentVehiclenumber].controls.SetActive(activate);
		vehicleList [currentVehiclenumber].vehicle.GetComponent<VehicleControl> ().active=activate;
		vehicleList [currentVehiclenumber].vehicle.GetComponent<VehicleControl> ().useKeyBoard=!activate;
	}

	public Vehicle getCurrentVehicle(){
		return vehicleList [currentVehiclenumber];
	}



}
