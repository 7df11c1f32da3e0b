/*
 * Toggles pause from the DialogButton on the same object. Pausing flags GamePlayManager, shows the
 * dialog and sets Time.timeScale to 0, and resuming undoes each of these steps. The gamePaused
 * flag guards PauseGame and ResumeGame, so repeated calls have no effect.
 */
using UnityEngine;

public class PauseScipt : MonoBehaviour {

	public GameObject pauseDialouge;
	public GamePlayManager gamePlayManager;
	
	bool gamePaused;


	// Use this for initialization
	void Start () {
		gameObject.GetComponent<DialogButton> ().TouchDown_Click_Event += PauseButtonAction;
	}
	
	// Update is called once per frame
	void Update () {


	}

	public void PauseGame()
	{
		if(!gamePaused)
		{
			pauseGame();
		}
	}
	public void ResumeGame()
	{
		if(gamePaused)
		{
			resumeGame();
		}
	}

	void PauseButtonAction( GameObject obj)
	{
		if(!gamePaused)
		{
			pauseGame();
		}
		else
		{
			resumeGame();
		}
	}

	void pauseGame()
	{
		gamePlayManager.gameIsPaued = true;
		showPauseDialouge ();
		// A time scale of zero halts scaled time, so physics and time-based movement stop while
		// the dialog is open.
		Time.timeScale=0f;
		gamePaused = true;
	}
	void resumeGame()
	{
		pauseDialouge.SetActive (false);
		Time.timeScale=1f;
		gamePaused = false;
		gamePlayManager.gameIsPaued = false;
				

	}
	void showPauseDialouge()
	{

		pauseDialouge.SetActive (true);
		
	}

	void OnDisable()
	{
	
	}
}
