/*
 * Tracks takeoff, landing and hurdle passes and reports them to AirCraftHandler.CheckMissionStat:
 * 6 for takeoff, 5 for a Runway landing, 7 for a ShipRunway landing, and each Hurdle's own tag for
 * a pass. The takeoff and landing counters grow by 0.05 per frame, not per second, and must pass
 * 3, which takes about 60 frames in a row. A landing counts only after a takeoff, and
 * isTakeOffOnce blocks a second takeoff until that landing. The 2.5 second Timer, cloned from the
 * scene object named Timer, times the graze lockout.
 */
using UnityEngine;

public class Sensor : MonoBehaviour {

	public float detectionDistance = 5;
	Timer resetTimer;
	public bool isLanded=true;
	public bool isSensorModeEnabled=true;
	public bool isEnter = false;
	public bool isLeft=false;
	public bool isTakeOff=false;
	public bool isTakeOffOnce=false;

	public int count=0;	
	float landingCount=0;
	float takeoffCount= 0;
	AirCraftHandler aircraft;
	bool failed=false;
	void Start () {
		// Needs an object named Timer in the scene to clone.
		resetTimer = CreateTimer (2.5f);
		aircraft = GameObject.FindWithTag ("AircraftModel").GetComponent<AirCraftHandler>();
	}
	/// <summary>
	/// With sensor mode off, this disables each Hurdle's mesh and box colliders. Hurdles that have
	/// children get a new trigger box, which reaches the box branch of the trigger handlers;
	/// childless hurdles are left with no enabled collider of these kinds.
	/// </summary>
	public void ResetAdjustments(){
		if (!isSensorModeEnabled) {
			GameObject[] hurdles = GameObject.FindGameObjectsWithTag ("Hurdle");
			for(int i=0; i<hurdles.Length; i++){
				Transform hurdle=hurdles[i].transform;
				if(hurdle.GetComponent<MeshCollider>()!=null){
					hurdle.GetComponent<MeshCollider>().enabled=false;
				}				
				if(hurdle.GetComponent<BoxCollider>()!=null){
					hurdle.GetComponent<BoxCollider>().enabled=false;
				}
				if(hurdle.childCount>0){
					// Add collider
					hurdle.gameObject.AddComponent<BoxCollider>().isTrigger = true;
				}
			}
		}
	}
	/// <summary>
	/// Puts the aircraft back to landed with no takeoff or graze, and clears both counters.
	/// </summary>
	public void Reset ()
	{
		resetTimer.reset ();	
		isEnter = false;
		isLeft = false;
		isTakeOff = false;
		isLanded = true;
		isTakeOffOnce = false;
		count = 0;
		landingCount = 0;
		takeoffCount = 0;
		failed = false;

	}
	RaycastHit hit;
	Ray ray;
	// Update is called once per frame
	void Update () {
		if (!aircraft) {
			aircraft = GameObject.FindWithTag ("AircraftModel").GetComponent<AirCraftHandler>();
		}
		// A graze blocks the hurdles until resetTimer's time is up.
		if (failed && resetTimer.Toggle ()) {
			failed = false;
		}
		if (!GameConstants.isGameOver && !GameConstants.isGamePaused) {			
		
			// Higher than 6 and not yet taken off.
			if (aircraft.GetAltitude () > 6  && !isTakeOffOnce) {
				
				takeoffCount += 0.05f;
				if (takeoffCount > 3f && !isTakeOff) {
					takeoffCount = 0;		
					isTakeOff = true;	
					isLanded=false;	
					isTakeOffOnce=true;
					aircraft.CheckMissionStat(6);	
				}
			}
			else {
				// After takeoff, isTakeOffOnce sends every frame here, so isTakeOff stays true for
				// a single frame.
				takeoffCount=0;
				isTakeOff = false;
			}
			
			// Looks 1.2 units down along the sensor's own down axis.
			if (Physics.Raycast (transform.position, transform.TransformDirection (Vector3.down), out hit, 1.2f)) {		
				if (hit.collider != null) {
					if (hit.collider.tag == "Runway" || hit.collider.tag == "ShipRunway") {
						landingCount += 0.05f;
						// Ground counted before any takeoff is not reported, and the counter keeps
						// its value. A hit on any other surface leaves the counter unchanged; only
						// having no ground within 1.2 units resets it.
						if (landingCount > 3f && isTakeOffOnce) {
							landingCount = 0;																			
							isLanded=true;
							isTakeOffOnce=false;
							Debug.Log(" Landed ");	
							if(hit.collider.tag == "Runway")
								aircraft.CheckMissionStat(5);	
							else if(hit.collider.tag == "ShipRunway")
								aircraft.CheckMissionStat(7);	
						}
			
					}	
				}
			} else {
				isLanded = false;	
				landingCount = 0;
			}
		}
	}
	void OnTriggerEnter(Collider collider){				
		
		// isEnter is only ever set to false here and in Reset.
		if (!isEnter && collider.tag == "Hurdle") {	
			// Touching a hurdle's mesh sets failed, which stops box triggers from counting for 2.5 s.
			if (collider.GetType () == typeof(MeshCollider)) {
				failed=true;
				Debug.Log ("Failed");
				resetTimer.StartTimer ();				
			} else if (collider.GetType () == typeof(BoxCollider) && !failed) {
				Debug.Log("Sensor Collider Name: "+ collider.name);
				isEnter = false;
					if (aircraft != null) {
									if (collider.gameObject.activeSelf) {
											// An inactive hurdle is logged and not counted.
											aircraft.CheckMissionStat (collider.transform.GetComponent<Hurdle> ().tag);
									} else {
											Debug.Log ("Issue Pakra gaya ");
									}
				}
				// In sensor mode the hurdle's parent is hidden; otherwise only the collider's own
				// object is hidden.
				if (isSensorModeEnabled) {
					collider.transform.parent.gameObject.SetActive (false);
				}
				if (!isSensorModeEnabled) {					
					collider.transform.gameObject.SetActive (false);
				}
			}			
		}
	}
	Timer CreateTimer (float delay)
	{
		// The clone is a separate object, so each Sensor has its own timer.
		GameObject timer = (GameObject)Instantiate (GameObject.Find ("Timer").gameObject, Vector3.zero, Quaternion.identity);
		Timer timerScript = (Timer)timer.GetComponent ("Timer");
		timerScript.SetTimeDuration (delay);		
		return timerScript;
		
	}
	
}
