/*
 * Wires the pause dialog's three buttons. Resume hands off to PauseScipt, while restart and main
 * menu reset the time scale and then load the scenes at build indices 3 and 1.
 */
using UnityEngine;

public class PauseDialouge : MonoBehaviour {

	public PauseScipt pauseScript;
	public DialogButton resumeButton,restart,mainMenu;

	public GameObject loading;

	public static event System.Action resetGameEvent;
	public static event System.Action MainMenuEvent;
	// Use this for initialization
	void Start () {

		resumeButton.TouchDown_Click_Event += resumeButtonAction;
		restart.TouchDown_Click_Event += restartButtonAction;
		mainMenu.TouchDown_Click_Event += mainMenuButtonAction;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void resumeButtonAction (GameObject obj)
	{
		pauseScript.ResumeGame ();
	}
	void restartButtonAction (GameObject obj)
	{
		// Pausing set timeScale to 0, and that value carries over into the loaded scene, so it is
		// restored first.
		Time.timeScale=1f;
		loading.SetActive (true);
		Application.LoadLevel (3);
	}
	void mainMenuButtonAction (GameObject obj)
	{
		Time.timeScale=1f;

		// This clears PauseScipt's paused state and hides the dialog before the scene changes.
		pauseScript.ResumeGame ();
		Application.LoadLevel (1);
	}

	void OnDisable()
	{
	
	}
}
