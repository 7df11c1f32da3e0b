/*
 * Counts down NumberOFBlockToRemove as objects tagged blockTagToRemove enter the trigger, and
 * destroys each one. When the count reaches zero it activates next, disables its BoxCollider,
 * hides the children of its first child and reports ObjectiveCompleted.
 */
using UnityEngine;

public class RemoveIceObjective : LevelObject {

	public int NumberOFBlockToRemove;
	public string blockTagToRemove = "block";
	public GameObject next;

	// Use this for initialization
	void Start () {
	
	}

	void Update () {
		
	}
	void OnTriggerEnter(Collider collidedObject)
	{
		Debug.Log("RemoveIceObjective OnTriggerEnter() Called");
		
		if(NumberOFBlockToRemove > 0 && collidedObject.tag == blockTagToRemove)
		{
			NumberOFBlockToRemove--;
			
			Destroy(collidedObject.gameObject);
		}
		
		// This runs on every entry, not only after a decrement, so with a starting count of 0 the
		// first collider of any tag completes the objective.
		if(NumberOFBlockToRemove == 0)
		{
			Debug.Log("RemoveIceObjective --> calling base.ObjectiveCompleted()");
			
			if(next!=null)
			{
				next.SetActive(true);
			}
			
			gameObject.GetComponent<BoxCollider>().enabled = false;
			
			// The object needs at least one child, and only that child's own children are hidden.
			GameObject iceChild = gameObject.transform.GetChild(0).gameObject;
			for(int i=0;i<iceChild.transform.childCount;i++)
			{
				Debug.Log("child name:"+iceChild.name);

				iceChild.transform.GetChild(i).gameObject.SetActive(false);
			}

			
						
			ObjectiveCompleted();
		}
	}
}
