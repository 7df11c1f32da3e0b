/*
 * Runs a level-select strip that the player pans sideways and taps to pick a level. Start reads
 * saved progress from PlayerPrefs, adds a Level component to each child named Level1, Level2 and
 * so on, and covers levels past the unlocked index with a locked background. Mouse down and drag
 * move the strip horizontally. A move of 1.3 pixels or more in one frame marks the gesture as a
 * drag, so the release selects nothing. On button release, Update raycasts under the pointer: an
 * unlocked level gets the hover sprite and its index goes to GameConstants.levelNo, while a locked
 * one opens LockedDialog, which blocks Fly, Back and dragging until OK closes it.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	private Vector3 startingPoint;
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 scanPos;
	private Vector3 diff;
	private float oldPoint;
	private float dragIncrement;
	public Camera cam;
	private bool disableSelection;
	private Transform[] LevelsArray;
	public GameObject BackButton;
	public GameObject FlyButton;
	private GameObject HoverSprite;
	public GameObject LevelLength;
	public GameObject Prefab_LockedBg;
	private GameObject ButtonSoundObject;
	public GameObject LockedDialog;
	public GameObject LockedDialogOkButton;
	private SceneSwitcher sceneSwitcher;
	private DialogButton unlockNowButton;
	private DialogButton unlockAllButton;
	/// <summary>
	/// Overwritten in Start from PlayerPrefs, where the default is 0.
	/// </summary>
	private int unlockedLevels = 3;
	
	void OnEnable ()
	{
		 Debug.Log ("OnEnable()");
		// On first enable this runs before Start, when no Level components or unlock buttons are
		// set yet; the null checks in CheckLevelStatus cover that, and Start calls it again.
		CheckLevelStatus ();		 
	}

	void OnDestroy ()
	{
	}
	// Use this for initialization
	void Start ()
	{
		// Zero-based index of the last open level; locking applies when i > unlockedLevels, so the
		// default 0 leaves only Level1 open.
		unlockedLevels = PlayerPrefs.GetInt ("unlockedlevels", 0);
		sceneSwitcher = GameObject.Find ("SceneSwitcher").GetComponent<SceneSwitcher> ();
		ButtonSoundObject = GameObject.Find ("ButtonSoundObject");
		
		// Pulls the strip's starting x into the range -178 to -100.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -178, -100), transform.position.y, transform.position.z);
		// The first level stays selected until a tap picks another.
		GameConstants.levelNo = 0;
		BackButton.GetComponent<DialogButton> ().TouchDown_Click_Event += BackButton_OnClick;		
		FlyButton.GetComponent<DialogButton> ().TouchDown_Click_Event += FlyButton_OnClick;
		HoverSprite = GameObject.Find ("Hover");
		LevelLength = GameObject.Find ("LevelLength").transform.parent.gameObject;

		// The field unlockNowButton holds the object named UnlockAllButton and unlockAllButton
		// holds UnlockNowButton; both share one click handler.
		if (GameObject.Find ("UnlockAllButton")) {
			unlockNowButton = GameObject.Find ("UnlockAllButton").GetComponent<DialogButton> ();
			unlockNowButton.TouchDown_Click_Event += UnlockButtons_onClick;
		}
		if (GameObject.Find ("UnlockNowButton")) {
			unlockAllButton = GameObject.Find ("UnlockNowButton").GetComponent<DialogButton> ();
			unlockAllButton.TouchDown_Click_Event += UnlockButtons_onClick;
		}		
		LockedDialog = GameObject.Find ("LockedDialog").gameObject;
		LockedDialogOkButton = GameObject.Find ("LockedDialogOkButton").gameObject;
		LockedDialogOkButton.GetComponent<DialogButton> ().TouchDown_Click_Event += LockedDialogOkButton_OnClick;						
		LockedDialog.SetActive (false);
		// childCount only bounds the search; children with other names are skipped. Example: with
		// unlockedLevels 2, Level1 to Level3 (i 0 to 2) stay open and Level4 onward get the locked
		// background.
		for (int i = 0; i < transform.childCount; i++) {	    
			Transform LevelObjectTransform = transform.FindChild ("Level" + (i + 1));
			if (LevelObjectTransform != null) {	
				Level l = transform.FindChild ("Level" + (i + 1)).gameObject.AddComponent<Level> ();
				// The zero-based index, copied to GameConstants.levelNo when this level is picked.
				l.tag = i;			
				if (i > unlockedLevels){
					GameObject lockedBg = (GameObject)Instantiate (Prefab_LockedBg, Vector3.zero, Quaternion.identity);
					lockedBg.transform.parent = l.transform;
					lockedBg.transform.localPosition = new Vector3 (0, 0, 0);
					l.isLocked = true;
				}else{
					l.isLocked = false;
				}						
			}
		}
		// Applies a saved full unlock now that the Level components exist.
		CheckLevelStatus();
		
	}

	/// <summary>
	/// Acts only when the saved "unlocked" flag is 1: it hides both unlock buttons, clears isLocked
	/// on every Level found and destroys every object tagged LockSprite.
	/// </summary>
	public void CheckLevelStatus()
	{
		if (PlayerPrefs.GetInt ("unlocked", 0) == 1) {
			
			if(unlockNowButton != null)
			{
				unlockNowButton.gameObject.SetActive(false);
			}
			
			if(unlockAllButton != null)
			{
				unlockAllButton.gameObject.SetActive(false);                
			}
					
			// The tagged objects are gathered before the loops, and Destroy takes effect at the
			// end of the frame.
			GameObject[] lockSpritesArray = GameObject.FindGameObjectsWithTag ("LockSprite"); 
			int count = lockSpritesArray.Length;
			for (int i = 0; i < transform.childCount; i++) {	    
				Transform LevelObjectTransform = transform.FindChild ("Level" + (i + 1));
				if (LevelObjectTransform != null) {	
					Level l = transform.FindChild ("Level" + (i + 1)).gameObject.GetComponent<Level> ();
					if (l != null) {
						l.isLocked = false;
					}
				}
			}		
			for (int i = 0; i < count; i++) {
				Destroy (((GameObject)lockSpritesArray [i]).gameObject);
				
			}				
		}
	}

	public void UnlockButtons_onClick (GameObject sender)
	{
	}
	
	/// <summary>
	/// When the product id matches, this saves the unlock (unlockedlevels set to
	/// GameConstants.totalLevels and the flag to 1), clears the locks in place as CheckLevelStatus
	/// does, and closes the locked dialog. The analytics call runs on iPhone or Android whatever
	/// the id is.
	/// </summary>
	public void StoreSuccessfullPurchaseEventListener (string productId)
	{
	 
		string ProductId = string.Empty;
        if(productId == ProductId + ".unlockall")
        {            
            unlockAllButton.gameObject.SetActive(false);
			unlockNowButton.gameObject.SetActive(false);											
			PlayerPrefs.SetInt ("unlockedlevels",GameConstants.totalLevels);
			PlayerPrefs.SetInt ("unlocked", 1);
			PlayerPrefs.Save ();
			
			GameObject[] lockSpritesArray = GameObject.FindGameObjectsWithTag ("LockSprite"); 
			int count = lockSpritesArray.Length;
			for (int i = 0; i < transform.childCount; i++) {	    
				Transform LevelObjectTransform = transform.FindChild ("Level" + (i + 1));
				if (LevelObjectTransform != null) {	
					Level l = transform.FindChild ("Level" + (i + 1)).gameObject.GetComponent<Level> ();					
					l.isLocked = false;						
				}
			}			
			for (int i = 0; i < count; i++) {
				Destroy (((GameObject)lockSpritesArray [i]).gameObject);
				
			}	
			// Closes the dialog and turns Fly and Back back on; the sender argument is not read.
			LockedDialogOkButton_OnClick(LockedDialog);           
        }	    
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android)
		{			
			AGameUtils.logAnalytics("PURCHASED");	    
		}
	}
	
	public void LockedDialogOkButton_OnClick (GameObject sender)
	{
		LockedDialog.SetActive (false);
		FlyButton.GetComponent<DialogButton> ().SetActive (true);
		BackButton.GetComponent<DialogButton> ().SetActive (true);
	}
	

	
	/// <summary>
	/// Disables Fly and Back while the dialog is open; dragging and tapping also check activeSelf
	/// and stop.
	/// </summary>
	public void ShowLockedDialog ()
	{
		LockedDialog.SetActive (true);		
		FlyButton.GetComponent<DialogButton> ().SetActive (false);
		BackButton.GetComponent<DialogButton> ().SetActive (false);
	}	
	public void FlyButton_OnClick (GameObject sender)
	{				
		// Plays the click, shows loading and loads the Game scene; the chosen level is whatever
		// GameConstants.levelNo holds.
		ButtonSoundObject.audio.Play ();		
		sceneSwitcher.ShowLoading(true);
		Application.LoadLevel ("Game");		
	}


	public void BackButton_OnClick (GameObject sender)
	{
		ButtonSoundObject.audio.Play ();
		sceneSwitcher.LoadModeSelectionScene (sceneSwitcher.GetLevelSelectionScene ());		
	}

	/// <summary>
	/// Records the offset between the strip and the pointer in world space at the strip's screen
	/// depth, so a drag keeps the grab point under the pointer, and stores the pointer x for drag
	/// detection.
	/// </summary>
	void OnMouseDown ()
	{
		if (LockedDialog.activeSelf) {
			return;
		}
		
		scanPos = transform.position;
		screenPoint = cam.WorldToScreenPoint (scanPos);
		offset = scanPos - cam.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		oldPoint = Input.mousePosition.x;
	}
	
	void OnMouseDrag ()
	{
		if (LockedDialog.activeSelf) {
			return;
		}
		
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);		
		
		// oldPoint is reset every drag frame through the OnMouseDown call below, so this measures
		// movement per frame. For example, x going from 400 to 402 gives 2, which is at least 1.3
		// and blocks selection on release.
		if (Mathf.Abs (Input.mousePosition.x - oldPoint) >= 1.3f) {
			disableSelection = true;
		}
		Vector3 curPosition = cam.ScreenToWorldPoint (curScreenPoint) + offset;
		// Only x moves, and it stays between the x of LevelLength's first child and -100.
		transform.position = new Vector3 (Mathf.Clamp (curPosition.x, LevelLength.transform.GetChild (0).transform.position.x, -100), transform.position.y, transform.position.z);
		
		// Rebases offset and oldPoint on the new position for the next frame.
		OnMouseDown ();		
	}
	/// <summary>
	/// The strip's own BoxCollider is disabled during the raycast so it is left out of the hits,
	/// then turned back on.
	/// </summary>
	void Update(){
		if (Input.GetMouseButtonUp (0)) {	
			if (!LockedDialog.activeSelf) {
				GetComponent<BoxCollider> ().enabled = false;
				OnMouseUpEvent ();
				GetComponent<BoxCollider> ().enabled = true;
			}
		}
	}
	
	
	
	/// <summary>
	/// RaycastAll returns hits in no set order. Every Level hit plays the sound, and where several
	/// unlocked levels are hit, the last one in the array keeps the hover and the index.
	/// disableSelection is cleared at the end so the next tap can select.
	/// </summary>
	void OnMouseUpEvent ()
	{
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		
		oldPoint = Input.mousePosition.x;
		hits = Physics.RaycastAll(ray);		
		for(int i=0; i<hits.Length; i++)
		{
			RaycastHit h = hits[i]; 			
			if(h.collider != null && h.collider.tag == "Level" && !disableSelection)
			{
				ButtonSoundObject.audio.Play ();
				if(h.collider.GetComponent<Level>().isLocked)
				{
					ShowLockedDialog();
				}else{
					HoverSprite.transform.parent = h.collider.transform;
					HoverSprite.transform.localPosition = new Vector3(0,0,0);			
					GameConstants.levelNo = h.collider.GetComponent<Level>().tag;
				}
			}					
			
		}
		disableSelection = false;
	}	
	/// <summary>
	/// Reused on each release; it holds the hits of the last raycast.
	/// </summary>
	private RaycastHit[] hits;	
}
