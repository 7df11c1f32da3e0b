/*
 * On Start, activates every object in objectsToEnable and then deactivates every object in
 * objectsToDisanable. An object listed in both ends up inactive because the disable pass runs
 * second.
 */
using UnityEngine;

public class AnimationPreReq : MonoBehaviour {
	
	public GameObject[] objectsToEnable;
	public GameObject[] objectsToDisanable;
	
	// Use this for initialization
	void Start () {
		if (objectsToEnable != null && objectsToEnable.Length > 0){
			for(int i=0;i<objectsToEnable.Length;i++){
				objectsToEnable[i].SetActive(true);
			}
		}
		
		if (objectsToDisanable != null && objectsToDisanable.Length > 0){
			for(int i=0;i<objectsToDisanable.Length;i++){
				objectsToDisanable[i].SetActive(false);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
