using UnityEngine;

public class ClampTest : MonoBehaviour {
	
	/// <summary>
	/// clampVal defaults to 10 and can be set in the inspector.
	/// </summary>
	public float clampVal = 10.0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
