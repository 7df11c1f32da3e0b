using UnityEngine;

/// <summary>
/// Controls pause state for the current vehicle; Awake needs vmgr's current vehicle ready.
/// </summary>
public class GamePlayManager : MonoBehaviour {
	public DriveScript Truck;
	public LevelManager levelsManager;
	public bool gameIsPaued;
	public VehicleManager vmgr;
	public bool testMode=true;

	void Awake () {
		// Passes this scene's test flag to the persistent GameManager.
		GameManager.instance.TestMode=testMode;
		ResumeGame ();
		MoPubAds.hideBanner (true);
		}
	void Start(){
		}
	void Update () {
	
	}
	public void PauseGame()
	{
		gameIsPaued = true;

		// disable user input
		vmgr.getCurrentVehicle().controls.SetActive(false);

		
		// disable sounds
		if(vmgr.getCurrentVehicle().vehicle.gameObject.audio)
			vmgr.getCurrentVehicle().vehicle.gameObject.audio.enabled = false;
	}
	
	/// <summary>
	/// Re-enables input and the vehicle audio that PauseGame switched off.
	/// </summary>
	public void ResumeGame(){
		gameIsPaued = false;
		// enable user input
		vmgr.getCurrentVehicle().controls.SetActive(true);
		
		// enable sounds
		if(vmgr.getCurrentVehicle().vehicle.gameObject.audio)
			vmgr.getCurrentVehicle().vehicle.gameObject.audio.enabled = true;
	}
}
