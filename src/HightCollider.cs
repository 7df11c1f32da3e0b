using UnityEngine;

public class HightCollider : MonoBehaviour {

	public bool isHightReached;
	// Use this for initialization
	void Start () {
		isHightReached = false;
	}
	
	void OnTriggerEnter(Collider collider){
		isHightReached = true;
		// A root collider has no parent name to check.
		if(collider.gameObject.transform.parent != null && collider.gameObject.transform.parent.gameObject.name==string.Empty){
			Debug.Log("Monster Truck Collided");
		}

	}
}
