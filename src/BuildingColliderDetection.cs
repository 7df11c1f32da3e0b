/*
 * Plays hScript's audio whenever any collider enters this trigger.
 */
using UnityEngine;

public class BuildingColliderDetection : MonoBehaviour {
	public GameObject hScript;
	
	void OnTriggerEnter(Collider collidedObject)
	{
		
		Debug.Log("Truck Collided");
		hScript.audio.Play (); 
		
	}
}
