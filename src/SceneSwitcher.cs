using UnityEngine;

/// <summary>
/// Found by name in the menu scene. It holds the menu panels and the loading object; each Load
/// hides the panel being left and shows its own.
/// </summary>
public class SceneSwitcher : MonoBehaviour {

	public GameObject mainMenuScene;
	public GameObject modeSelectionScene;
	public GameObject levelSelectionScene;
	public GameObject loading;

	public void LoadMainMenuScene(GameObject from){
		SwitchPanel(from, mainMenuScene);
	}

	public void LoadModeSelectionScene(GameObject from){
		SwitchPanel(from, modeSelectionScene);
	}

	public void LoadLevelSelectionScene(GameObject from){
		SwitchPanel(from, levelSelectionScene);
	}

	public GameObject GetLevelSelectionScene(){
		return levelSelectionScene;
	}

	public void ShowLoading(bool show){
		loading.SetActive(show);
	}

	void SwitchPanel(GameObject from, GameObject to){
		from.SetActive(false);
		to.SetActive(true);
	}
}
