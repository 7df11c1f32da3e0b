using UnityEngine;

public class RayCastTest : MonoBehaviour {

	// Use this for initialization
	public Transform cameraTarget;
	Ray camRay;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 toTarget = cameraTarget.position - transform.position;
		float targetDist = toTarget.magnitude;
		
		
		// This is the same Transform, not a copy, so LookAt turns this object toward the target.
		Transform endpos=transform;
		endpos.LookAt(cameraTarget);
		
		
		// A zero targetDist makes direction NaN.
		Vector3 direction = toTarget / targetDist;
				
		Debug.DrawLine(transform.position, transform.position + endpos.forward, Color.red);
	}
}
