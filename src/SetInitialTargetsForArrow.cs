/*
 * In Start, picks the arrow's target from arrowsTargets by GameConstants.levelNo. Levels 1 to 10
 * map to indices 0 to 9, and any other level leaves the target unchanged.
 */
using UnityEngine;

public class SetInitialTargetsForArrow : MonoBehaviour {

	public Arrow arrow;
	public Transform[] arrowsTargets;
	void Start () {

		setCurrentValue();

	}

	// Update is called once per frame
	void Update () {	
		
	}
	private void setCurrentValue()
	{
		// The case number minus one is the array index, so arrowsTargets needs ten entries to
		// cover level 10.
		switch (GameConstants.levelNo) 
		{
		case 1:
			arrow.target=arrowsTargets[0];
			break;
		case 2:
			arrow.target=arrowsTargets[1];
		
			break;
		case 3:
			arrow.target=arrowsTargets[2];

			break;
		case 4:
			arrow.target=arrowsTargets[3];

			break;
		case 5:
			arrow.target=arrowsTargets[4];

			break;
		case 6:
			arrow.target=arrowsTargets[5];

			break;
		case 7:
			arrow.target=arrowsTargets[6];

			break;
		case 8:
			arrow.target=arrowsTargets[7];

			break;
		case 9:
			arrow.target=arrowsTargets[8];

			break;
		case 10:
			arrow.target=arrowsTargets[9];

			break;
		default:
			break;
			
		}

	}
}
