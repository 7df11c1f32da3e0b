/*
 * Exposes public handlers for UI buttons that change scenes, open a store page, record a rating,
 * quit, and show or hide GameObjects.
 */
using UnityEngine;
using EasyMobile;

public class UIButtonHelper : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Loads a scene by its build index through the legacy `Application.LoadLevel`; the string
    /// overload below loads by scene name.
    /// </summary>
    public void Load_Level(int load_level)
    {
        Debug.Log("[UIButtonHelper]           Load_Level");

        Application.LoadLevel(load_level);

        
    }

    public void Load_Level(string level_name)
    {
        Debug.Log("[UIButtonHelper]           Load_Level");

        Application.LoadLevel(level_name);


    }
    public void More_Apps(string More_Apps)
    {
        Debug.Log("[UIButtonHelper]           More_Apps");
        Application.OpenURL(AGameUtils.MORE_APPS_URL);
    }
    public void Rate_Us(GameObject Rate_us_dialogue, GameObject GameOver_Dilogue)
    {
        Debug.Log("[UIButtonHelper]           Rate_Us");
        // Stores the rated flag, and `Save` writes it out now so it survives an abrupt quit.
        PlayerPrefs.SetString("rateUs" , "rated");
        PlayerPrefs.Save();
        AGameUtils.rateUsLink();
        // Swaps dialogs, showing the game-over one in place of the rating prompt.
        GameOver_Dilogue.SetActive(true);
        Rate_us_dialogue.SetActive(false);
    }
    public void Exit_Yes()
    {
        Debug.Log("[UIButtonHelper]           Exit_Yes");
        // `Application.Quit` has no effect while running inside the editor.
        Application.Quit();
    }
    public void Exit_No(GameObject Exit_Dilougue)
    {
        Debug.Log("[UIButtonHelper]           Exit_No");
        Exit_Dilougue.SetActive(false);
    }
    public void LoadNext_Level(int load_level)
    {
        Debug.Log("[UIButtonHelper]           LoadNext_Level");
        
       
    }

    public void Restart_Level(GameObject next)
    {
        Debug.Log("[UIButtonHelper]           Restart_Level");
          
    }

    public void SetActive_True(GameObject obj)
    {
        obj.SetActive(true);
        
    }

    public void SetActive_False(GameObject obj)
    {
        obj.SetActive(false);
        
    }
}
