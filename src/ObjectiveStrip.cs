/*
 * Shows a per-level objective line on a TextMesh and replaces it with the text of each completed
 * objective. OnEnable subscribes to the static LevelObject.Objective_Complete event and OnDisable
 * unsubscribes and stops the strip animation, so updates arrive only while the strip is enabled.
 * On completion the animation plays unless the objective is the last one or its text is empty, and
 * the new text is then shown. A PickPointObjective whose next object is a CraneObjective sets
 * helpShown, which stipHidden later uses to hide helpObject.
 */
using UnityEngine;

public class ObjectiveStrip : MonoBehaviour {

	public TextMesh textMesh;
	private bool helpShown;
	public GameObject helpObject;


	// Use this for initialization
	void Start () {
	
		// The level played is read from GameConstants. Values outside 1–15 keep the text set in
		// the scene.
		int level=GameConstants.levelNo;
		switch(level)
		{
		case 1:
			textMesh.text = "Objective: Take off";
			break;
		case 2:
			textMesh.text = "Objective: Take off and land";
			break;
		case 3:
			textMesh.text = "Objective: GO to ";
			break;
		case 4:
			textMesh.text = "Objective:\tPick passengers from bus stop.";
			break;
		case 5:
			textMesh.text = "Objective: Refuel Bus. ";
			break;
		case 6:
			textMesh.text = "Objective: Pick passengers from bus stop.";
			break;
		case 7:
			textMesh.text = "Objective:\tPick passengers from bus stop. ";
			break;
		case 8:
			textMesh.text = "Objective:\tRepair bus at service station.";
			break;
		case 9:
			textMesh.text = "Objective: Pick passengers from bus stop.";
			break;

		case 10:
			textMesh.text = "Objective: Drop passengers at bus stop.";
			break;


		case 11:
			textMesh.text = "Objective: Refuel bus.";
			break;


		case 12:
			textMesh.text = "Objective: Drop passengers at bus stop.";
			break;


		case 13:
			textMesh.text = "Objective: Pick passengers from bus stop.";
			break;


		case 14:
			textMesh.text = "Objective: Pick passengers from bus stop.";
			break;


		case 15:
			textMesh.text = "Objective: Repair bus at service station.";
			break;
				
		default:
			break;
		}
	}
	void OnEnable()
	{
		// This pairs with the unsubscribe in OnDisable, so the static event holds no handler for a
		// disabled strip.
		LevelObject.Objective_Complete+= showObjectiveComplete;
	}

	// Update is called once per frame
	void Update () {
				
	}
	private void showObjectiveComplete(GameObject objective)
	{
	
			LevelObject objectiveObject = objective.GetComponent<LevelObject>();
		// Only the animation depends on this check: the text below is replaced in every case, so
		// the last objective still shows its text.
		if(objectiveObject.isLastObjective==false && objectiveObject.ObjectiveText.Length > 0)
			animation.Play();
		textMesh.text = objectiveObject.ObjectiveText;
		Debug.Log("showing objecitve completed strip:::"+objectiveObject.ObjectiveText+" objective name:"+objectiveObject.GetType().Name);
	
		// The type tests compare runtime class names as strings, so a subclass with a different
		// name does not match any branch.
		if (objectiveObject.GetType ().Name == "PickPointObjective") {
			Debug.Log ("showing objecitve help PickPointObjective");
			PickPointObjective pickPoint = objective.GetComponent<PickPointObjective> ();
			if (pickPoint != null && pickPoint.next != null) {
				LevelObject nextObjective = pickPoint.next.GetComponent<LevelObject> ();
				// next must carry a LevelObject whose runtime class is CraneObjective, otherwise
				// helpShown stays unchanged.
				if (nextObjective != null&& nextObjective.GetType ().Name == "CraneObjective") {
					Debug.Log ("showing objecitve help for next obective RemoveIceObjective");

					helpShown = true;
				}
			}
		} else if (objectiveObject.GetType ().Name == "RemoveIceObjective") {
			Debug.Log ("showing objecitve help RemoveIceObjective");

		} else if (objectiveObject.GetType ().Name == "CraneObjective") {
			Debug.Log ("showing objecitve help CraneObjective");

		}
	}
	void OnDisable()
	{
		LevelObject.Objective_Complete-= showObjectiveComplete;
		animation.Stop ();
	}
	/// <summary>
	/// Acts only when helpShown was set by showObjectiveComplete, and clears it afterwards, so
	/// repeated calls do nothing.
	/// </summary>
	public void stipHidden()
	{
		if(helpShown)
		{
			helpObject.SetActive(false);
			helpShown = false;
		}
	}
	
	
}
