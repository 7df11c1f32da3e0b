using UnityEngine;
using Chartboost;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using GoogleMobileAds.Common;
using UnityEngine.UI;

public class AdsLevelSelection : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {

		}
		
		
	}
	
	void OnApplicationQuit() {
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		AGameUtils.closeAnalytics ();
	}
	
	
	/// <summary>
	/// Analytics closes whenever the app goes to the background and opens again on return. The same
	/// close runs on quit.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		
		if (pauseStatus) { // Before giving control to native, pause duration timers
			
			AGameUtils.closeAnalytics ();
			
		} else { //After resuming from native, resume duration timers
			
			AGameUtils.initAnalytics ();
		}
	}
	

	
	
	
	
	// Update is called once per frame
	void Update () {
		
		
	}
}
