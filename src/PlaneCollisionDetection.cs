/*
 * On the first trigger during play whose tag is not Hurdle, ends the game. It sets isGameOver and
 * isCrashed and spawns an explosion that is destroyed after 5 seconds. It then shows the crashed
 * message, sets the root body's drag to 50 and hides three of the root's children by index.
 */
using UnityEngine;

public class PlaneCollisionDetection : MonoBehaviour 
{
	private bool isCollided=false;	
	public GameObject prefab_detonator;


	public void OnTriggerEnter (Collider collider)
	{
				if (!GameConstants.isGameOver && collider != null && collider.tag != "Hurdle") {
						// isGameOver is set first, so later triggers skip this block.
						GameConstants.isGameOver = true;
						// Instantiate detonation FX
						Destroy (Instantiate (prefab_detonator, transform.position, transform.rotation), 5f);

						GameConstants.isCrashed = true;
						GameObject.FindWithTag ("AircraftModel").GetComponent<AirCraftHandler> ().ShowMissionStatMessage ("Crashed", "MissionFailed");
						transform.root.rigidbody.drag = 50f;
						transform.root.GetChild (2).gameObject.SetActive (false);
						transform.root.GetChild (3).GetChild (0).gameObject.SetActive (false);
						transform.root.GetChild (4).gameObject.SetActive (false);
				}
	}
}
