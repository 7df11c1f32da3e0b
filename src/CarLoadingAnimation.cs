/*
 * Every frame, reapplies centerOfMass to this object's rigidbody and sets motorTorque to
 * enginePower on the WheelCollider of each transform in colliders. Inspector changes therefore
 * take effect immediately.
 */
using UnityEngine;

public class CarLoadingAnimation : MonoBehaviour {
	
	public GameObject Car;
	public Transform[] colliders;
	public float enginePower ;
	public Vector3 centerOfMass;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.gameObject.rigidbody.centerOfMass = centerOfMass;
		WheelCollider col;
		for (int Counter = 0; Counter < colliders.Length; Counter++ ){
			col = (WheelCollider)colliders[Counter].transform.gameObject.GetComponent("WheelCollider");
			col.motorTorque = enginePower;
		}
	}
}
