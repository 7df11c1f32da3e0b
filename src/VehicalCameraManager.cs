using UnityEngine;

/// <summary>
/// The vehicle's own camera rig. ChangeMainCamTarger switches it off to leave SmoothFollow in charge.
/// </summary>
public class VehicalCameraManager : MonoBehaviour {
}
