/*
 * On Awake it starts the shared GameManager, shows the start interstitial and preloads the
 * selection and exit interstitials; holding Escape shows the exit dialog.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {
	public GameObject removeAds;
	public GameObject exitDlg;

	// Use this for initialization
	void Awake () {
		GameManager.instance.Start();
		MoPubAds.showAd(MoPubAds._interstitialOnStartId,MoPubAds._locMainMenuScene);
			MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId,MoPubAds._locSelectionScene);
		MoPubAds.loadAd(MoPubAds._interstitialOnExit,MoPubAds._locGameExit);

	}

	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape))
		{
			exitDlg.SetActive(true);
		}
	
	}
}
