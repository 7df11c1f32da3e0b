/*
 * In Start, moves this object to a preset location from the LocationByLevel component. Level 6
 * uses entry 0 and level 7 uses entry 1.
 */
using UnityEngine;

public class SetTransforByLevel : MonoBehaviour {
	
	public LocationByLevel locations;
	void Start () {
		setPositionsByLevel();
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	private void setPositionsByLevel()
	{
				Debug.Log("setting pos for lvl:"+GameConstants.levelNo);
		// Other levels leave the object where it was placed in the scene.
		switch (GameConstants.levelNo) 
		{
		case 6:
			this.gameObject.transform.position=locations.locations[0].position;
			this.gameObject.transform.rotation=locations.locations[0].rotation;
			break;
		case 7:
			this.gameObject.transform.position=locations.locations[1].position;
			this.gameObject.transform.rotation=locations.locations[1].rotation;
			break;
		
		default:
			break;
			
		}
	}
}
