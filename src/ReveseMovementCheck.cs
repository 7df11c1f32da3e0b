using UnityEngine;
using System.Collections;

/// <summary>
/// Records the z position every frame. removeDelay clears ReverseMovment one second after it
/// starts.
/// </summary>
public class ReveseMovementCheck : MonoBehaviour {

	// Use this for initialization
	private float oldZ;
	public bool ReverseMovment;
	private bool delayedOperation=true;
	void Start () {
		oldZ = transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
			oldZ=transform.position.z;	
		
		
		
	}
	void LateUpdate()
	{
		
	}
	IEnumerator removeDelay()
	{
		yield return new WaitForSeconds(1f);
		delayedOperation=true;
		if(ReverseMovment){
			ReverseMovment=false;
		}
	}
}
