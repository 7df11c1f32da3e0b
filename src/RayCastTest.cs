using UnityEngine;

public class RayCastTest : MonoBehaviour {

	// Use this for initialization
	public Transform cameraTarget;
	Ray camRay;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(cameraTarget);
		Debug.DrawLine(transform.position, transform.position + transform.forward, Color.red);
	}
}
