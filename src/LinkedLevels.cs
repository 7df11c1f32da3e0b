using UnityEngine;

public class LinkedLevels : Level {


	GameObject currentNode;
	int currentNodeIndex = 0;
	// Use this for initialization
	void Start () {
		Debug.Log ("LinkedLevels --> Start ()"); 

		base.Start();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override void objectiveCallBack(GameObject obj){
		
		Debug.Log ("LinkedLevels--> objectiveCallBack objective:"+ obj.name);  
		
		LevelObject objective = obj.GetComponent<LevelObject>();
		if(objective.isLastObjective){
			
			Debug.Log ("LinkedLevels --> Last objective");  
			// -1 marks the chain as finished, so getCurrentObjective returns null from then on.
			currentNodeIndex = -1;
			base.levelCompleted();
			
			
		}else{
			//get Next objective
			currentNodeIndex +=1;
		}
		base.objectiveCallBack(obj);
	}

	public GameObject getCurrentObjective(){

		Debug.Log("Current Index Value" + currentNodeIndex);
		// The index advances once per non-last objective, so objectives must be ordered as they
		// are reached.
		if (currentNodeIndex >= 0 && objectives[currentNodeIndex]!=null){
			return objectives[currentNodeIndex];
		}
		// Otherwise there is no current objective.
		return null;
	}
}
