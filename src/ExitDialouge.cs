using UnityEngine;

/// <summary>
/// The exit dialog of the main menu; its buttons call UIButtonHelper's Exit_Yes and Exit_No.
/// </summary>
public class ExitDialouge : MonoBehaviour {
}
