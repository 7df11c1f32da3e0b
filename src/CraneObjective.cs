/*
 * Level objective that switches the scene to crane mode on Start. It hides the snow truck and old
 * controls, shows the crane controls, and activates either the digger or the lifter depending on
 * isdiggerCrane.
 */
using UnityEngine;

public class CraneObjective : LevelObject {
	
	public GameObject snowTruck;
	
	public RotationControlScript rcs;
	
	public GameObject digger;
	
	public GameObject lifter;
	
	public GameObject oldControls;
	
	public GameObject craneControls;
	
	public bool isdiggerCrane = true;
	
	void Start () {
		
		snowTruck.SetActive(false);
		oldControls.SetActive(false);
		craneControls.SetActive(true);
		
		digger.SetActive(false);
		lifter.SetActive (false);
		if (isdiggerCrane) {
			digger.SetActive (true);
			Debug.Log ("registring Crane instance id:"+digger.GetInstanceID());
			// The chosen arm is assigned to rcs before SelectDigger is called, so the selection
			// refers to the object just activated.
			rcs.digger = digger;
			rcs.SelectDigger (true);
		} else {
			lifter.SetActive (true);
			Debug.Log ("registring Crane instance id:"+lifter.GetInstanceID());
			rcs.lifter = lifter;
			rcs.SelectDigger (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	public void ObjectiveCompleted(){
		base.ObjectiveCompleted();	
		
	}
}
