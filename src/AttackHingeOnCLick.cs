using UnityEngine;

public class AttackHingeOnCLick : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		// One handler receives both the touch begin and the touch down events.
		gameObject.GetComponent<DialogButton>().TouchBegin_Click_Event += onClick;
		gameObject.GetComponent<DialogButton>().TouchDown_Click_Event += onClick;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void onClick(GameObject sender){

	}	

	void onClickUp(GameObject sender){
		
	}
}
