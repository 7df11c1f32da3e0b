using UnityEngine;

public class AnimatorController : MonoBehaviour {
	
	
	Vector3 oldPosition;
	Animator animator;
	
	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<Animator>();
		oldPosition=  gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Distance moved since the previous frame, for example 0.5 units, not units per second. It
		// changes with frame time.
		float dist =(oldPosition - gameObject.transform.position).magnitude;
		oldPosition = gameObject.transform.position;
		
		animator.SetFloat("speed",dist);
	}
}
