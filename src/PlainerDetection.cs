using UnityEngine;

public class PlainerDetection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Casts straight down with no range limit every frame and logs the first object hit.
		Ray ray = new Ray(transform.position, -transform.up);
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit))
		{
			Debug.DrawRay(ray.origin, ray.direction);
			
			Debug.Log("Hit object: "+hit.transform.name);
		}

	}
}
