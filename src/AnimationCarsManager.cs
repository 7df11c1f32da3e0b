using UnityEngine;

/// <summary>
/// Holds the car objects assigned in the inspector.
/// </summary>
public class AnimationCarsManager : MonoBehaviour {

	public GameObject[] Cars;
	// Use this for initialization
	void Start () {
	}
}
