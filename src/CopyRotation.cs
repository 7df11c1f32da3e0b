using UnityEngine;

public class CopyRotation : MonoBehaviour {
	
	public Transform copyTarget;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Copies local, not world, rotation, so each parent's rotation still applies on top.
		transform.localRotation = copyTarget.localRotation;
	}
}
