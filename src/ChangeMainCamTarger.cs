using UnityEngine;

public class ChangeMainCamTarger : MonoBehaviour
{
	public Transform target;
	public GameObject mainCamera;	
	
	// Use this for initialization
	void Start ()
	{
				// activate standerd moving camera..
				mainCamera.GetComponent<VehicalCameraManager> ().enabled = false;
				// Disabling the vehicle camera manager leaves SmoothFollow to follow target. Both
				// components must be on mainCamera.
				mainCamera.GetComponent<SmoothFollow> ().target = target;
				
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
