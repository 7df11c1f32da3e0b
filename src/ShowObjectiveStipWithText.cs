/*
 * Each time this component is enabled, it shows the objective strip, plays its animation and sets
 * its text.
 */
using UnityEngine;

public class ShowObjectiveStipWithText : MonoBehaviour {

	public ObjectiveStrip objStrip;
	public string text = "Default text";
	
	void OnEnable()
	{
		objStrip.gameObject.SetActive(true);
		objStrip.gameObject.animation.Play();
	    objStrip.textMesh.text = text;
	}
}
