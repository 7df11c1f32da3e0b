/*
 * Counts hurdle passes when the Sensor has sensor mode off. During play, entering an active box or
 * mesh trigger tagged Hurdle reports that Hurdle's tag to the aircraft's CheckMissionStat. It then
 * deactivates the hurdle object so the pass counts once.
 */
using UnityEngine;

public class MultiSensor : MonoBehaviour {

	AirCraftHandler aircraft;
	Sensor sensor;
	public bool isEnabled=false;
	private bool failed=false;

	// Use this for initialization
	void Start () {
		aircraft = GameObject.FindWithTag ("AircraftModel").GetComponent<AirCraftHandler>();
		sensor = GameObject.Find ("Sensor").GetComponent<Sensor> ();		
		// Enabled only when sensor mode is off; the value is read again if the Sensor has to be
		// found again.
		isEnabled = !sensor.isSensorModeEnabled;		
	}	
	// Update is called once per frame
	void Update () {
		// Unity's bool test also treats destroyed objects as missing, so a replaced aircraft or
		// Sensor is looked up again.
		if (!aircraft) {
			aircraft = GameObject.FindWithTag ("AircraftModel").GetComponent<AirCraftHandler>();
		}
		if (!sensor) {
			sensor = GameObject.Find ("Sensor").GetComponent<Sensor> ();
			isEnabled = !sensor.isSensorModeEnabled;	
		}
	}
	void OnTriggerEnter(Collider collider){
		
		if (!GameConstants.isGameOver && !GameConstants.isCrashed && collider.tag == "Hurdle" && isEnabled) {
			// The exact type check skips other collider kinds, such as sphere or capsule.
			if (collider.GetType () == typeof(BoxCollider) || collider.GetType () == typeof(MeshCollider)) {
				if (collider.gameObject.activeSelf) {
				Debug.Log ("Collider Name: " + collider.name);
					if (aircraft != null) {
						aircraft.CheckMissionStat (collider.transform.GetComponent<Hurdle> ().tag);
					}
					collider.transform.gameObject.SetActive (false);
				}
			}
		}
	}

}
