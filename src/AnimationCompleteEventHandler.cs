using UnityEngine;

public class AnimationCompleteEventHandler : MonoBehaviour {
	
	public GameObject objectToEnable = null;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// objectToEnable defaults to null, so it must be assigned before this runs.
	/// </summary>
	void AnimationCompletedSuccessfully(){
		objectToEnable.SetActive(true);
	}
	
	void AnimationCompletedAndLevelFailed(){
		
	}
}
