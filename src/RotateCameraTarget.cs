/*
 * Casts a ray straight down each frame. When the hit object's name or tag is listed, it turns
 * cameraTarget about Y by rotateAngle, and it turns it back when the hit is not listed. The
 * rotated flag keeps the net turn to at most one step.
 */
using UnityEngine;

public class RotateCameraTarget : MonoBehaviour {

	public Transform cameraTarget;
	public float rotateAngle;


	public string[] tags;
	public string[] names;
	
	private Transform normalTransform;
	
	RaycastHit hit;

	bool rotated;
	
	void Start () {
	
	}
	
	void Update () {
		
		Ray ray = new Ray(transform.position, -transform.up);
		
		if(Physics.Raycast(ray, out hit))
		{
			Debug.DrawRay(ray.origin, ray.direction);
			
			// When nothing is hit, nothing is checked, so the target keeps its current rotation.
			CheckAndRotateTarget();
		}
	}
	
	void CheckAndRotateTarget()
	{
		// Names are checked before tags and each non-empty list acts on its own: with names
		// {"Bridge"} and tags {"Ramp"}, a hit on an untagged Bridge rotates and then turns back in
		// the same frame.
		checkForNames ();
		checkForTags ();
	}

	void checkForTags()
	{
		if(tags.Length > 0)
		{
			bool found = false;
			for(int i=0;i<tags.Length;i++)
			{
				if(tags[i] == hit.transform.tag)
				{
					found = true;
					break;
				}
			}
			
			if(found)
			{
				rotateCameraTarget();
			}
			else
			{
				normalCameraTarget();
			}
		}
	}
	void checkForNames()
	{
		if(names.Length > 0)
		{
			bool found = false;
			for(int i=0;i<names.Length;i++)
			{
				if(names[i] == hit.transform.name)
				{
					found = true;
					break;
				}
			}
			
			if(found)
			{
				rotateCameraTarget();
			}
			else
			{
				normalCameraTarget();
			}
		}
	}
	void rotateCameraTarget()
	{
		if(!rotated)
		{
			Debug.Log("rotateCameraTarget");
			rotated = true;
			cameraTarget.Rotate(0f, rotateAngle, 0f);
		}
	}

	/// <summary>
	/// The turn is undone by rotating through the negative angle, which returns the target to where
	/// it was, as long as rotateAngle has not changed in between.
	/// </summary>
	void normalCameraTarget()
	{
		if(rotated)
		{
			Debug.Log("normalCameraTarget");
			
			rotated = false;
			cameraTarget.Rotate(0f, -rotateAngle, 0f);
		}
	}
}
