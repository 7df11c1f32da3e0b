/*
 * Turns this object horizontally toward target each frame. When a level objective completes, it
 * retargets to that objective's next object. It subscribes to LevelObject.Objective_Complete only
 * between OnEnable and OnDisable, so a disabled arrow ignores completions.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	public Transform target;
	
	// Use this for initialization
	void Start () {

	}
	
	void OnEnable(){
		LevelObject.Objective_Complete+= objectiveCallBack;
		
	}

	
	// Update is called once per frame
	void Update () {
		if(target != null){
						Vector3 targetPos = target.position;
			// Using the arrow's own y keeps it level, so it turns only about the vertical axis.
			transform.LookAt(new Vector3(targetPos.x,transform.position.y,targetPos.z));
		}
	}
	void objectiveCallBack(GameObject obj)
	{
		Debug.Log(	"Arrow :"+ obj.name +" Obj Class:"+obj.GetComponent<LevelObject>().GetType() );
		if(obj != null){
			// Chooses the case by runtime class name. Other LevelObject types, or a null next,
			// leave target unchanged.
			switch(obj.GetComponent<LevelObject>().GetType().Name){
			case "PickPointObjective":
				GameObject nextAfterPickPoint = obj.GetComponent<PickPointObjective>().next;
				if(nextAfterPickPoint!=null)
					target = nextAfterPickPoint.transform;
				Debug.Log("PickPointObjective test");
				break;
			case "RemoveIceObjective":
				GameObject nextAfterIce = obj.GetComponent<RemoveIceObjective>().next;
				if(nextAfterIce!=null)
					target = nextAfterIce.transform;
				Debug.Log("RemoveIceObjective test");
				break;
			default:break;
			}
		}
	}
	void OnDisable(){	
		LevelObject.Objective_Complete-= objectiveCallBack;

	}	
}
