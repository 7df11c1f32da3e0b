/*
 * Each frame, draws a red one-unit debug line from this transform toward cameraTarget, dividing by
 * the distance to normalize the direction.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour {
	
	public Transform cameraTarget;
	
	private Ray camRay;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 shootDir = cameraTarget.position - transform.position ;
		float distance = shootDir.magnitude;
		Vector3 v = transform.position;
		Debug.DrawLine ( v, v + shootDir/distance, Color.red);
	}
}
