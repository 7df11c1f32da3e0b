using UnityEngine;

/// <summary>
/// Holds truck, camera and transform references set in the inspector.
/// </summary>
public class AnimationScript : MonoBehaviour {

	public GameObject Truck;
	public GameObject Camera;
	public Transform truckTransformation;
	
	// Use this for initialization
	void Start () {

	
	}



	
	// Update is called once per frame
	void Update () {
		
	}

	public void assignCamera(){

	}
}
