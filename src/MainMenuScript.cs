/*
 * Drives the main menu buttons: Awake subscribes a handler to each DialogButton's
 * TouchDown_Click_Event, and each handler plays the click sound before acting. In Start, the
 * remove-ads preference, which is 1 once bought, decides whether the remove-ads button is hidden
 * or the banner and start interstitial are shown. A successful store purchase sets that
 * preference, saves it, destroys the banner, and detaches and hides the button. Analytics are
 * logged on Android and closed on pause or quit.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {

	public DialogButton playButton;
	public DialogButton feedback;
	public DialogButton moreApps;
	public DialogButton removeAds;
	public DialogButton restore;
	public AudioSource clicksound;
	public ExitDialouge exitDialouge;

	public static System.Collections.ArrayList table = new System.Collections.ArrayList();
	void OnApplicationQuit(){
		
		if(  Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer){
			Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
			AGameUtils.closeAnalytics();
		}
	}
	
	/// <summary>
	/// After a pause, analytics are reopened only on iPhone.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		
		if(  Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer){
			
			if(pauseStatus){

				AGameUtils.closeAnalytics();

			}else{
				if(  Application.platform == RuntimePlatform.IPhonePlayer ){
					AGameUtils.initAnalytics();
				}
			}
		}
	}

	// Use this for initialization
	void Awake () {
		
		if(  Application.platform == RuntimePlatform.Android ){

			AGameUtils.logAnalytics("Main Menu");
			}

		// Handlers are added once here; removeEvents detaches the same set.
		registerEvents ();
	}

	void Start (){
		PlayerPrefs.SetString("endAd","cb");

		// The check is for exactly 1, so a missing preference, read as 0, keeps the button and ads
		// visible.
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag)==1){
			removeAds.gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag)!=1){
			MoPubAds.hideBanner(false);
			MoPubAds.showAd(MoPubAds._interstitialOnStartId,MoPubAds._locMainMenuScene);
			}
	}


	void OnEnable(){
	
	}

	void Update(){

		if(Input.GetKey(KeyCode.Escape))
		{
		}
	}


	//Play Button Action
	private void playButtonAction(GameObject gameObject){ 
		Debug.Log ("Play Button Hit");
		clicksound.Play();
		Application.LoadLevel (2);



	}
	//Feedback Button Action
	private void feedbackButtonAction(GameObject gameObject){ 
		clicksound.Play();
		AGameUtils.SendFeedbackMail();
	}
	//moreApps Button Action
	private void moreappsButtonAction(GameObject gameObject){ 
		clicksound.Play();
		AGameUtils.moreAppsLink();
		
	}
	//removeAds Button Action
	private void removeadsButtonAction(GameObject gameObject){ 
		clicksound.Play();
		// Only the unpurchased state (0) reaches this branch, which just logs.
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag)==0){
			
			Debug.Log ("Remove Ads called");
		
		}

	}
	//restore Button Action
	private void restoreButtonAction(GameObject gameObject){ 
				clicksound.Play();
	
	}
		


	void OnDisable(){
		
	}
	
	private void registerEvents(){
		
		Debug.Log ("registerEvents");
		
		playButton.TouchDown_Click_Event += this.playButtonAction;
		feedback.TouchDown_Click_Event += this.feedbackButtonAction;
		moreApps.TouchDown_Click_Event += this.moreappsButtonAction;
		removeAds.TouchDown_Click_Event += this.removeadsButtonAction;
		restore.TouchDown_Click_Event += this.restoreButtonAction;

		
	}
	
	private void removeEvents(){
		
		Debug.Log ("removeEvents");
		
		playButton.TouchDown_Click_Event -= this.playButtonAction;
		feedback.TouchDown_Click_Event -= this.feedbackButtonAction;
		moreApps.TouchDown_Click_Event -= this.moreappsButtonAction;
		removeAds.TouchDown_Click_Event -= this.removeadsButtonAction;
		restore.TouchDown_Click_Event -= this.restoreButtonAction;

	}

	public void restore_OnClickListener (GameObject sender) {
	}

	//Store Listeners
	public void StoreSuccessfullEventListener (string sku_Id) {

		Debug.Log("SKU ID " + sku_Id );
		Debug.Log("StoreSuccessfullEventListener" + PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
		// Saving right away keeps the purchase if the app is killed before PlayerPrefs would
		// otherwise be written.
		PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag,1);
		PlayerPrefs.Save();
		//close banner if visible
		MoPubAds.destroyBanner();
		// Detaching before hiding stops further clicks from reaching the remove-ads handler.
		removeAds.TouchDown_Click_Event -= this.removeadsButtonAction;
		removeAds.gameObject.SetActive(false);

	}
}
