/*
 * Lets other code switch whether an aircraft part responds to control.
 */
using UnityEngine;

[AddComponentMenu("UnityFS/Base/AircraftAttachment")]
public class AircraftAttachment : MonoBehaviour
{
	protected bool Controllable;

	public void SetControllable(bool enable)
	{
		Controllable = enable;
	}
}
