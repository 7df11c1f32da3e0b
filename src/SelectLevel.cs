/*
 * Drives the level-selection screen. The selected level number is shared through
 * GameManager.instance.LevelNumber. Each selection change refreshes the preview sprites, button
 * highlight, lock icons and objective text. The unlocked count loaded from PlayerPrefs decides
 * whether Play loads the scene or shows the lock dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour {

	public	Sprite[] images1;
	public	Sprite[] images2;
	public Image[] levelButtons;
	public Image[] locksPerLevelButton;
	public Image mainImage;
	public Image lockImage;
	public Image levelNumber;
	public GameObject lockDialouge;
	public GameObject loading;
	public Text objectiveText;
	
	public AudioSource asCLick;
	/// <summary>
	/// One-based level index. It is used directly as a level number and minus one as an array
	/// index.
	/// </summary>
	int currentSelectedLevel=1 ;

	void OnEnable()
	{
		MoPubAds.showAd (MoPubAds._interstitialOnSelectionId, MoPubAds._locSelectionScene);
		MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
		
	}
	
	
	// Use this for initialization
	void Start () {
		// Falls back to GameConfigurations.UnlockedLevelsAtStart when no unlocked level has been
		// saved.
		GameConstants.levelUnlockedNo= PlayerPrefs.GetInt("UnlockedLevel",GameConfigurations.UnlockedLevelsAtStart);

		GameManager.instance.LevelNumber=1;
				SelectGameLevel(1);
				UpdateLevelImages();
		
		}


	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Called by level buttons with a one-based level, and plays the click sound.
	/// </summary>
	public void SelectGameLevel(int level)
	{
		currentSelectedLevel=level;
		asCLick.Play();
		GameManager.instance.LevelNumber =currentSelectedLevel;
				UpdateLevelImages();

	}
private void disableLocksForUnlockedLevels()
	{
		// Hides the locks of the first levelUnlockedNo buttons. For example, with 3 unlocked,
		// indices 0, 1 and 2 lose their locks.
		for (int i=0; i<GameConstants.levelUnlockedNo; i ++) 
		{
			locksPerLevelButton[i].gameObject.SetActive(false);
		}
		
	}

	//On Play Button Action
	public void PlayButtonAction (int levelNumber)
	{
				asCLick.Play();





		GameManager.instance.LevelNumber =currentSelectedLevel;
		// A level above the unlocked count only opens the lock dialog. The scene index argument is
		// ignored in that case.
		if(GameManager.instance.LevelNumber>GameConstants.levelUnlockedNo)
		{		
			lockDialouge.SetActive(true);
		}
		else
		{

			loading.SetActive(true);
			GameConstants.levelNo=GameManager.instance.LevelNumber;

			// Loads the scene by the index passed from the button, not by currentSelectedLevel.
			Application.LoadLevel(levelNumber);
		}
				
								
	}
	//On back Button Action
	public void backButtonAction()
	{
				asCLick.Play();
		MoPubAds.hideBanner (true);
		Application.LoadLevel(0);
		
	}
	private void UpdateLevelImages()
	{
		
				Debug.Log("updating images number:"+currentSelectedLevel);
		if(images1.Length > 0)
		{
			// Sprites are indexed by level minus one, so the arrays need at least as many entries
			// as the highest selectable level.
			mainImage.sprite = images1[currentSelectedLevel-1];	
					

		}
		if(images2.Length > 0)
		{
			
			levelNumber.sprite = images2[currentSelectedLevel-1];	

		}
				// Shows the lock overlay on the preview when the selected level is beyond the
				// unlocked count.
				if(GameManager.instance.LevelNumber>GameConstants.levelUnlockedNo)

				{
			
						lockImage.gameObject.SetActive(true);

				}
				else
				{
			
					lockImage.gameObject.SetActive(false);
				}
		for(int i =0; i< levelButtons.Length; i++)
		{
			levelButtons[i].color = Color.white;
		}
		
		// Resets every button to white and then greys only the selected one.
		levelButtons[currentSelectedLevel-1].color = Color.gray;
			disableLocksForUnlockedLevels();
			ObjectiveTextUpdateAccordingToLevel();
	}

	public void LeftButton()
	{
		asCLick.Play();

		// Stops at level 1 and refreshes the view even when unchanged.
		if(currentSelectedLevel > 1)
		{
			currentSelectedLevel -= 1;

		}
		GameManager.instance.LevelNumber=currentSelectedLevel;
				UpdateLevelImages();
		
	}
	
	public void RightButton()
	{
		asCLick.Play();

				// The upper bound is the number of preview sprites in images1.
				if(currentSelectedLevel < images1.Length)
		{
			currentSelectedLevel += 1;

		}
		
		GameManager.instance.LevelNumber=currentSelectedLevel;

			
				UpdateLevelImages();
	}
	public void LockedOkButton()
	{
		lockDialouge.SetActive(false);
	}
	public void ObjectiveTextUpdateAccordingToLevel()
	{
		// Levels without a case leave the previous objective text unchanged.
		switch (currentSelectedLevel)
		{
		case 1:
			objectiveText.text="-Take off";
			
			break;
		case 2:
			objectiveText.text="-Take off \n-Land";
			
			break;
		case 3:
			objectiveText.text="-Attach Plane\n-Take off \n-Land";
			
			break;
		case 4:
			objectiveText.text="-Attach Plane\n-Take off \n-Land";
			
			break;
		case 5:
			objectiveText.text="-Take off \n-Land\n-Attach Stairs";
			
			break;
		case 6:
			objectiveText.text="-pick/drop Passengers";
			break;
		case 7:
			objectiveText.text="-Cargo Load/Unload";	
			break;
		case 8:
			objectiveText.text="-Fuel the Plane";	
			break;
		case 9:
			objectiveText.text="-Rescue The Plane";	
			break;
		case 10:
			objectiveText.text="-Cargo Load/Unload\n-Take off\n-Land";	
			break;
		default:
			break;
			
		}
	}
}
