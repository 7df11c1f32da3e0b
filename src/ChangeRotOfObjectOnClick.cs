/*
 * Rotates objectToBeRotated by rotVect when this button is pressed, and by endRotation when it is
 * released inside the button.
 */
using UnityEngine;

public class ChangeRotOfObjectOnClick : MonoBehaviour
{

		public GameObject objectToBeRotated;
		public Vector3 rotVect = Vector3.zero;
		public Vector3 endRotation = Vector3.zero;

		// Use this for initialization
		void Start ()
		{
				gameObject.GetComponent<DialogButton> ().TouchBegin_Click_Event += onClick;
				gameObject.GetComponent<DialogButton> ().TouchDown_Click_Event += onClickUp;
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		void onClick (GameObject sender)
		{
			// Rotate applies rotVect as a relative turn, but this guard compares the current
			// absolute yaw with rotVect.y. If the yaw already equals that value, the press does
			// nothing.
			if(objectToBeRotated.transform.eulerAngles.y != rotVect.y)
				objectToBeRotated.transform.Rotate (rotVect.x, rotVect.y, rotVect.z);
		}

		void onClickUp (GameObject sender)
		{
			if(objectToBeRotated.transform.eulerAngles.y != endRotation.y)
				objectToBeRotated.transform.Rotate (endRotation.x, endRotation.y, endRotation.z);
		}
}
