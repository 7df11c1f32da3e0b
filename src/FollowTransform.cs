/*
 * Copies targetTransform's position every frame, and its forward direction when faceForward is
 * set. SetTarget changes the followed transform at runtime.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {

	public Transform targetTransform;
	public bool faceForward = false;
	private Transform thisTransform;

	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	public void SetTarget(Transform obj){
		Debug.Log ("Assigning Object");
		targetTransform = obj;
	}

	// Update is called once per frame
	void Update () {
		// thisTransform is cached in Start, so nothing is copied before Start runs.
		if (thisTransform != null) {
			thisTransform.position = targetTransform.position;
			if (faceForward)
				thisTransform.forward = targetTransform.forward;
		}
	}
}
