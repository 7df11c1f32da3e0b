/*
 * Each release on this button deactivates every camera, then activates the next one in cameras,
 * wrapping to index 0 after the last.
 */
using UnityEngine;

public class CameraSwitcher : MonoBehaviour {
	
	public GameObject[] cameras;
	private int currentIndex = 0;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<DialogButton>().TouchDown_Click_Event+=switchCamera;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void switchCamera(GameObject obj){
		Debug.Log("Camera Switcher Hit, cameras.length:"+cameras.Length);
		for(int i=0;i<cameras.Length;i++){
			cameras[i].SetActive(false);	
		}
		// The index starts at 0, so the first release shows index 1; with three cameras the order
		// is 1, 2, 0, 1.
		currentIndex++;

		Debug.Log("CurrentIndexCamera"+ currentIndex);
		if(currentIndex<cameras.Length){
			cameras[currentIndex].SetActive(true);				
		}
		else{
			currentIndex =0;
			cameras[currentIndex].SetActive(true);		
		}
	}
	void OnDisable()
	{
			            
	}
}
