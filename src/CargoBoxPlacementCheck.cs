using UnityEngine;

public class CargoBoxPlacementCheck : MonoBehaviour {
	
	/// <summary>
	/// levelManager is assigned in the inspector.
	/// </summary>
	public LevelManager levelManager;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
