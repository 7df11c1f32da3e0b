/*
 * In Start, moves objectToBePosisioned to a preset transform chosen by GameConstants.levelNo. Only
 * levels 1 and 2 have presets.
 */
using UnityEngine;

public class SetObjectsLocationByLevel : MonoBehaviour {

	public Transform objectToBePosisioned;
	public Transform[] positions;
	void Start () {
		setPositionsByLevel();
	}
	
	// Update is called once per frame
	void Update () {



	}
	private void setPositionsByLevel()
	{
		switch (GameConstants.levelNo) 
		{
		case 1:
			Debug.Log("setting pos for lvl1");
			objectToBePosisioned.position=positions[0].position;
			objectToBePosisioned.rotation=positions[0].rotation;
			break;
		case 2:
			Debug.Log("setting pos for lvl2");

			// Level 2 copies only the position, so the object keeps its current rotation.
			objectToBePosisioned.position=positions[1].position;
			break;
		default:
			break;
			
		}
	}
}
