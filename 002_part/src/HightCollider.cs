using UnityEngine;

public class HightCollider : MonoBehaviour {

	public bool isHightReached;
	// Use this for initialization
	void Start () {
		isHightReached = false;
	}
	
	void OnTriggerEnter(Collider collider){
		isHightReached = true;
		// Assumes the collider has a parent; a root collider throws here.
		if(collider.gameObject.transform.parent.gameObject.name==string.Empty){
			Debug.Log("Monster Truck Collided");
		}

	}
}
