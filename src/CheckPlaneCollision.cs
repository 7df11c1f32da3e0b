using UnityEngine;

public class CheckPlaneCollision : MonoBehaviour {
	
	public LevelManager lmgr;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter(Collision collision) {
		
		Debug.Log("Plane collided:"+collision.gameObject.name);
		// Only an object named exactly FollowMe fails the level. Renaming it in the scene stops
		// this check.
		if(collision.gameObject.name == "FollowMe"){
			lmgr.levelFailed(null);	
		}
	}
}
