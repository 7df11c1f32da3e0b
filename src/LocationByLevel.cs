using UnityEngine;

/// <summary>
/// Only holds the locations set in the inspector. No logic here.
/// </summary>
public class LocationByLevel : MonoBehaviour {
	public Transform[] locations;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
