/*
 * Handles the three buttons of the rate-us panel. Each button shows gameover and deactivates this
 * panel; rating also stores "rateUs" in PlayerPrefs and opens the rating link, and feedback opens
 * a feedback mail.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {
	
	public GameObject gameover;
	public DialogButton ilikeit;
	public DialogButton notNow;
	public DialogButton feedback;
	// Use this for initialization
	void Start () {
		ilikeit.TouchDown_Click_Event += rateUsAction;
		notNow.TouchDown_Click_Event += notNowAction;
		feedback.TouchDown_Click_Event += feedbackAction;
	}
	
	void rateUsAction(GameObject obj)
	{
		PlayerPrefs.SetString ("rateUs", "rated");
		// Save writes the preference to disk now instead of waiting for the application to quit.
		PlayerPrefs.Save ();
		AGameUtils.rateUsLink ();
		gameover.SetActive (true);
		gameObject.SetActive(false);
	}
	void feedbackAction (GameObject obj)
	{
		AGameUtils.SendFeedbackMail();
		gameover.SetActive (true);
		gameObject.SetActive(false);
	}
	void notNowAction (GameObject obj)
	{
		gameover.SetActive (true);
		gameObject.SetActive(false);
	}
	
}
