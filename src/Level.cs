/*
 * Collects its direct children as objectives in Start and listens to
 * LevelObject.Objective_Complete while enabled. Subclasses override objectiveCallBack and call
 * levelCompleted to raise the static levelCompletedEvent with this level's GameObject.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	public int tag;
	public GameObject[] objectives;
	public bool isLocked = true;
	public static event System.Action<GameObject> levelCompletedEvent;
	// Use this for initialization
	protected void Start () {
		Debug.Log ("Level--> Start ()");
	initialize ();
	}
	void OnEnable(){
		LevelObject.Objective_Complete+=objectiveCallBack;
	}
	
	void initialize(){
		Debug.Log ("Levels Are being initilized");
		// The array is rebuilt from the children, replacing any objectives set in the inspector.
		objectives = new GameObject[transform.childCount];
		for (int i=0; i<transform.childCount; i++) {
			objectives[i]=transform.GetChild(i).gameObject;
		}
	}

	// Update is called once per frame
	 void Update () {
	
	}
	protected virtual void objectiveCallBack(GameObject obj){
		
		Debug.Log("Level--> objectiveCallBack ");
		LevelObject lvlObj=obj.GetComponent<LevelObject>();
		if(lvlObj.destroyOnAchievement){
			Debug.Log("now Destroy the objective");
		}
	}
	protected virtual void levelCompleted(){
	
	if(levelCompletedEvent!=null)
			levelCompletedEvent(this.gameObject);
	}
	void OnDisable(){
		LevelObject.Objective_Complete-=objectiveCallBack;
	}
}
