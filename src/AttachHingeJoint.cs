using UnityEngine;

public class AttachHingeJoint : MonoBehaviour {

	public GameObject joint;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Sets the connected body before activating the joint, so it starts attached to plane.
	/// </summary>
	public void attach(Rigidbody plane){
		joint.GetComponent<HingeJoint>().connectedBody = plane;
		joint.SetActive(true);
	}

	public void remove(){
		joint.SetActive (false);
	}
}
