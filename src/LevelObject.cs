using UnityEngine;

public class LevelObject : MonoBehaviour {



	/// <summary>
	/// These events are static, so one subscription hears every LevelObject, and the handler gets
	/// the object that fired.
	/// </summary>
	public static event System.Action<GameObject> Objective_triggered;
	public static event System.Action<GameObject> Objective_Complete;

	public bool isLastObjective = false;
	public bool destroyOnAchievement = true;
	public string ObjectiveText = "test objective text";
	// Use this for initialization


	void Start () {
		Debug.Log ("LevelObject Start() called");
	}
	



	//objectiveTrigger event handled in the event controller 
	public void OnTriggerEnter(Collider collidedObject){
		Debug.Log ("LevelObject -->OnTriggerEnter() called Collided Object" + collidedObject.name); 
		// trigger objectiveTriggered event only if there's one listener available
		if (Objective_triggered != null){ 
			Objective_triggered (gameObject);
		}
	}

	public void ObjectiveCompleted(){
		Debug.Log ("LevelObject --> ObjectiveCompleted()"); 

		// trigger objectiveCompleted event only if there's one listener available
		if (Objective_Complete != null){ 
			Objective_Complete (gameObject);
		}
	}
}
