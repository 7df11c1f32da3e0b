/*
 * Runs OnCameraEnabled or OnCameraDisabled only when the active state actually changes, so
 * repeated calls with the same value do nothing.
 */
using UnityEngine;

[AddComponentMenu("UnityFS/Base/AircraftCamera")]
public class AircraftCamera : MonoBehaviour
{
	protected bool CameraActive;

	public void SetCameraActive(bool active)
	{
		if (CameraActive != active) 
		{
			CameraActive = active;
			
			if(CameraActive)
				OnCameraEnabled();
			else
				OnCameraDisabled();
		}
	}
	
	protected virtual void OnCameraEnabled(){}
	
	protected virtual void OnCameraDisabled(){}
}
