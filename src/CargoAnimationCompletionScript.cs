/*
 * Activates enableObjectsInAwake on Awake. When animationCompleted is called, it activates
 * enableObjects, deactivates disableAfterAnimation, and then deactivates this object itself. An
 * object in both later lists ends up inactive.
 */
using UnityEngine;

public class CargoAnimationCompletionScript : MonoBehaviour {
	
	public GameObject[] enableObjectsInAwake;
	public GameObject[] enableObjects;
	public GameObject[] disableAfterAnimation;
	
	void Awake(){
		for(int i=0;i<enableObjectsInAwake.Length;i++){
			enableObjectsInAwake[i].SetActive(true);
		}
	}
	
	public void animationCompleted()
	{
		
		for(int i=0;i<enableObjects.Length;i++){
			enableObjects[i].SetActive(true);
		}
		
		for(int i=0;i<disableAfterAnimation.Length;i++){
			disableAfterAnimation[i].SetActive(false);
		}
		
		transform.gameObject.SetActive(false);
		
	}
	
	
}
