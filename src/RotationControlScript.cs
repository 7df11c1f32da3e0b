using UnityEngine;

/// <summary>
/// Crane controls. They drive the digger or the lifter, whichever SelectDigger chose.
/// </summary>
public class RotationControlScript : MonoBehaviour {

	public GameObject digger;
	public GameObject lifter;

	public GameObject crane { get; private set; }

	public void SelectDigger(bool isDigger){
		crane = isDigger ? digger : lifter;
	}
}
