/*
 * Keeps the radar above the aircraft each frame, following its x and z but not its height, and
 * turns the plane icon by the aircraft's yaw.
 */
using UnityEngine;

public class RadarController : MonoBehaviour {

	public GameObject AircraftModel;
	public GameObject AircraftIdSprite;

	// Use this for initialization
	void Start () {
		AircraftModel = GameObject.Find ("AircraftModel");
		AircraftIdSprite = GameObject.Find ("planeId");
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (AircraftModel.transform.position.x, transform.position.y, AircraftModel.transform.position.z);
		AircraftIdSprite.transform.localEulerAngles = new Vector3 (0, 0, AircraftModel.transform.eulerAngles.y);
	}
}
