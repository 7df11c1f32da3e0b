/*
 * Each time it is enabled, copies source's world position and rotation onto destination.
 */
using UnityEngine;

public class SetPositionOnEnable : MonoBehaviour {

	public Transform source;
	public Transform destination;
	// Use this for initialization
	void OnEnable () {

		destination.position= source.position;
		destination.rotation=source.rotation;
	}
	
}
