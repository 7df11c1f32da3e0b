using UnityEngine;

public class ChangeCamTarger : MonoBehaviour
{	
	public SmoothFollow sm;
	public Transform trarget;	
	
	// Use this for initialization
	void Start ()
	{
				// Runs once, so later changes to trarget do not reach sm.
				sm.target = trarget;
				
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
