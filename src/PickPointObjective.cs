/*
 * Completes a LevelObject objective when a collider tagged ObjectTag enters its trigger, or when
 * the static busanimation.check flag is raised. A trigger entry activates next, disables the
 * BoxCollider and each direct child, then completes. complete reports through ObjectiveCompleted
 * and hides the object when destroyOnAchievement is set.
 */
using UnityEngine;

public class PickPointObjective : LevelObject {

	public GameObject next;
	public GameObject[] buspick;
	public GameObject[] busdrop;
	public GameObject camera;

	public string ObjectTag="Default";
	// Use this for initialization
	void Start () {
	
		Debug.Log ("PickPointObjective--> Start ()");
				
	}
	void Update () {

		if(busanimation.check){
			complete();
			// Clearing the shared static flag means only the first PickPointObjective whose Update
			// sees it completes.
			busanimation.check=false;
		}
	}
	
	public void complete()
	{
		
		ObjectiveCompleted();
		
		
		if(destroyOnAchievement)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter(Collider collidedObject)
	{
		Debug.Log("PickPointObjective - Named:"+gameObject.name+"- OnTriggerEnter() Called, collidedObject:"+collidedObject.name+" tag:"+collidedObject.tag);
		
		if(collidedObject.tag==ObjectTag)
		{
			if(next!=null)
			{
				next.SetActive(true);
			}
			
			// Disabling the trigger keeps later entries from completing the objective again; the
			// object must have a BoxCollider.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			
			for(int i=0;i<gameObject.transform.childCount;i++)
			{
				Debug.Log("child name:"+gameObject.transform.GetChild(i).name);
				gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}

			complete();
		}
	}
}
