using UnityEngine;

/// <summary>
/// The bus animation. check is raised when it ends; the pick-point objective completes on it and
/// clears it.
/// </summary>
public class busanimation : MonoBehaviour {
	public static bool check;
}
