using UnityEngine;

/// <summary>
/// A hurdle of the aircraft missions. tag is its mission index, checked against the level's list.
/// </summary>
public class Hurdle : MonoBehaviour {
	public int tag;
}
