/*
 * Wires the three mode-screen buttons, and each click plays the shared button sound first. Career
 * stores CareerMode in GameConstants and opens level selection through SceneSwitcher. Free stores
 * FreeMode and loads the Game scene directly. Back returns to the main menu.
 */
using UnityEngine;

public class ModeSelection: MonoBehaviour{

	public GameObject CareerModeButton;
	public GameObject FreeModeButton;	
	public GameObject BackButton;
	public SceneSwitcher SceneSwitcher;
	
	AudioSource audio_button;
	AudioSource sound_buttonClick;

	private GameObject ButtonSoundObject;
	// Use this for initialization
	void Start ()
	{
		// The inspector value is replaced by the object named SceneSwitcher found in the scene.
		SceneSwitcher = GameObject.Find ("SceneSwitcher").GetComponent<SceneSwitcher> ();
		CareerModeButton.GetComponent<DialogButton> ().TouchDown_Click_Event += CareerModeButton_OnClick;		
		FreeModeButton.GetComponent<DialogButton> ().TouchDown_Click_Event += FreeModeButton_OnClick;		
		BackButton.GetComponent<DialogButton>().TouchDown_Click_Event += BackButton_OnClick;	
		ButtonSoundObject = GameObject.Find ("ButtonSoundObject");
		
	}	
	public void CareerModeButton_OnClick (GameObject sender)
	{
		ButtonSoundObject.audio.Play ();
		GameConstants.CurrentGameMode = GameMode.CareerMode;
		SceneSwitcher.LoadLevelSelectionScene (gameObject);
	}
	
	public void FreeModeButton_OnClick (GameObject sender)
	{
		ButtonSoundObject.audio.Play ();
		GameConstants.CurrentGameMode = GameMode.FreeMode;
		Application.LoadLevel ("Game");
	}
	
	public void BackButton_OnClick (GameObject sender)
	{
		ButtonSoundObject.audio.Play ();
		SceneSwitcher.LoadMainMenuScene (gameObject);
	}	
}
