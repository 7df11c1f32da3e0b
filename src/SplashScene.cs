/*
 * Shows the splash scene and loads scene index 1 after three seconds. Unless the remove-ads
 * preference is set to 1, it first sets up the banner and preloads interstitials through MoPubAds.
 */
using UnityEngine;

public class SplashScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
				Invoke("enableNextScene",3f);
		// A missing preference reads as 0, so ads are set up by default.
		if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag)!= 1)
		{
			MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
			MoPubAds.loadAd (MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
			MoPubAds.loadAd (MoPubAds._interstitialOnSelectionId, MoPubAds._locSelectionScene);
			MoPubAds.loadAd (MoPubAds._interstitialOnExit, MoPubAds._locSelectionScene);
			MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
			MoPubAds.showLogs (true);
		}
	
		}
	void enableNextScene()
	{
				Application.LoadLevel(1);
	}
}
