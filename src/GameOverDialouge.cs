/*
 * Runs when the end-of-level screen loads. It logs analytics, alternates a stored ad preference,
 * hides gameplay controls, and then reads the stored levelState string to show the completed or
 * failed state. On completion it advances the stored level and raises the unlocked count only when
 * the highest unlocked level was just beaten. Until the player has rated, some completions show
 * the rate-us dialog instead of the game-over panel. The three buttons load scenes by build index,
 * using the level captured in Start before Start advanced GameConstants.levelNo.
 */
using UnityEngine;

public class GameOverDialouge : MonoBehaviour {
	public DialogButton next;
	public DialogButton restart;
	public DialogButton mainMenu;
	public GameObject levelCompleteText;
	public GameObject levelFailText;
	public AudioClip sucessclip, failclip;
	public GameObject normalControls,craneControls,common2d;
	public GameObject gameOver,rateUsDilouge;
	public GameObject loading;
	private int currentLevel=1;
	void OnApplicationQuit(){
		if (Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer) {
			Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
			AGameUtils.closeAnalytics();
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		if (Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer) {
			if(pauseStatus){
				AGameUtils.closeAnalytics();
			}else{
			if(Application.platform==RuntimePlatform.Android){
				AGameUtils.initAnalytics();
			}
			}
	    }
    }

	void Start () {
		currentLevel=GameConstants.levelNo;
		if (Application.platform==RuntimePlatform.Android) {
			AGameUtils.logAnalytics("Level_"+currentLevel+" Ended");
		}

		// Swaps the stored endAd value between cb and mo on each visit; any other value, including
		// none, is left as it is.
		if(PlayerPrefs.GetString("endAd")=="cb"){
			PlayerPrefs.SetString("endAd","mo");
		}else if(PlayerPrefs.GetString("endAd")=="mo"){
			PlayerPrefs.SetString("endAd","cb");
		}

		normalControls.SetActive (false);
		craneControls.SetActive (false);
		common2d.SetActive (false);
		gameOver.SetActive (false);
		rateUsDilouge.SetActive (false);
		
		levelCompleteText.SetActive (false);
		levelFailText.SetActive (false);
		if (PlayerPrefs.GetString ("levelState") == "completed") {
			audio.clip = sucessclip;
			int newLevelNo;
			int currentLvl;
			currentLvl=GameConstants.levelNo;
			newLevelNo = currentLvl + 1;
            // Level 10 wraps to 1, so the level stored after the last one is 1 and the unlock
            // check compares 1 with the unlocked count.
            if (currentLvl == 10)
            {
                currentLvl = 1;
                newLevelNo = 1;
            }

			Debug.Log("incremented level:"+newLevelNo+" Total Unlocked Levels:"+PlayerPrefs.GetInt("UnlockedLevel")+" current Level:"+currentLvl );
			PlayerPrefs.SetInt("level", newLevelNo);
			// Unlocks the next level only when the player just beat the highest unlocked one, so
			// replaying an old level never lowers progress; the kept count moves with it.
			if(currentLvl==GameConstants.levelUnlockedNo)
			{
				PlayerPrefs.SetInt("UnlockedLevel", newLevelNo);
				GameConstants.levelUnlockedNo = newLevelNo;
				Debug.Log("Setting Level number:"+newLevelNo);
			}
			PlayerPrefs.Save();
			GameConstants.levelNo = newLevelNo;

			levelCompleteText.SetActive (true);

			if(PlayerPrefs.GetString("rateUs")=="rated"){
				gameOver.SetActive (true);
			}else{
				int gpCount=PlayerPrefs.GetInt ("gpcount",0);
				// gpCount counts completions seen while unrated: stored 0 and 1 show game over, 2
				// shows rate-us, 3 game over, 4 rate-us, so the dialog appears on every other
				// completion from the third.
				if( gpCount>0 && (gpCount%2==0)){
					rateUsDilouge.SetActive (true);
				}else{
					gameOver.SetActive (true);
				}
				PlayerPrefs.SetInt ("gpcount", gpCount+1);
				PlayerPrefs.Save();
			}
			next.GetComponent<SpriteRenderer>().enabled = true;
		}
		// levelState must match this exact stored string; if it matches neither branch, both texts
		// stay hidden and neither panel is shown.
		if (PlayerPrefs.GetString ("levelState") == "falied") {
			audio.clip = failclip;
			Debug.Log ("gameonver dlg failed");
			gameOver.SetActive (true);
			levelCompleteText.SetActive (false);
			if (GameConstants.isCrashed) {
				levelFailText.GetComponent<TextMesh>().text="Game Over";
			}
			levelFailText.GetComponent<TextMesh>().text="Game Over";
			levelFailText.SetActive (true);
			next.SetActive (false);
			next.GetComponent<SpriteRenderer>().enabled = false;
		}


		
		audio.Play ();
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId,MoPubAds._locGameOver);
		MoPubAds.loadAd(MoPubAds._interstitialOnStartId,MoPubAds._locMainMenuScene);
		MoPubAds.hideBanner (false);
	}

	void OnEnable() {
		
		next.TouchDown_Click_Event += nextButtonAction;
		restart.TouchDown_Click_Event += restartButtonAction;
		mainMenu.TouchDown_Click_Event += mainMenuButtonAction;
	}
	public static event System.Action resetGameEvent;
	public static event System.Action MainMenuEvent;

	void Update () {

			}

	void nextButtonAction(GameObject obj){
		// Sets time scale back to 1 so the loaded scene does not start paused or slowed.
		Time.timeScale=1;
		Debug.Log("activating loading ");
		loading.SetActive (true);
		// Builds on currentLevel captured in Start: level 4 gives 5 and loads scene 3, while level
		// 10 gives 11 and loads scene 2.
		GameConstants.levelNo=currentLevel+=1;
		Debug.Log("<color=red>"+GameConstants.levelNo+"</color>");

		if(currentLevel<=10)
			Application.LoadLevel (3);
		else
			Application.LoadLevel (2);
	}
	void restartButtonAction(GameObject obj){
		Time.timeScale=1;
		loading.SetActive (true);
		
		loading.SetActive (true);
		// Restores the level captured in Start, undoing the advance Start made on completion.
		GameConstants.levelNo = currentLevel;
		Application.LoadLevel (3);
	}
	void mainMenuButtonAction(GameObject obj){
		Time.timeScale=1;
		loading.SetActive (true);
			// hideBanner(false) is called only when the remove-ads preference is not 1.
			if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag)!=1)//if iap is not active then
			MoPubAds.hideBanner(false);
		Application.LoadLevel (2);
	}
	void levelComplete(GameObject obj){
		
	}
	void OnDisable(){
	}
}
