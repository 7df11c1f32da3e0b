/*
 * About once a second, reads ReverseMovment from the ReveseMovementCheck on the same object and
 * turns this transform 180 degrees about Y when it is set.
 */
using UnityEngine;
using System.Collections;

public class ReveseTarget : MonoBehaviour {


	// Use this for initialization
	public Transform target;
	ReveseMovementCheck revMovCheck;
	private bool rotated=true;
	void Start () {
		revMovCheck = gameObject.GetComponent<ReveseMovementCheck> ();
	}
	
	// Update is called once per frame
	void Update () {
		// rotated is a gate that the coroutine sets again after one second, so the check runs at
		// most once per second, and each check while reversing adds another 180 degrees.
		if (rotated) {
						rotated = false;
						StartCoroutine (resetRotation ());
						if (revMovCheck.ReverseMovment) {
								Debug.Log ("rotated 1");
								transform.Rotate (0f, 180, 0f);
						} else {
								Debug.Log ("rotated 0");
								// Rotating by zero leaves the transform unchanged.
								transform.Rotate (0f, 0f, 0f);
								rotated = false;
						}
				}
	}
	IEnumerator resetRotation ()
	{
		yield return new WaitForSeconds (1f);
		rotated = true;
	}
}
