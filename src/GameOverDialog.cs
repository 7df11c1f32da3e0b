/*
 * Drives a game-over panel whose child objects are found by name in Start, so Show and the setters
 * must only be called after Start has run. Show turns on the success or fail background and the
 * restart button, and the setters write caller-formatted text into the TextMesh fields.
 */
using UnityEngine;

public class GameOverDialog : MonoBehaviour {

	public DialogButton nextButton;
	public DialogButton restartButton;

	private GameObject bg_fail;
	private GameObject bg_complete;

	private TextMesh text_headshot_value;
	private	TextMesh text_reward_value;
	private TextMesh text_target_objective;
	private TextMesh text_total_points_value;

	private int headshots=0;

	void Start () {
		// Each of these child names must exist directly under this object, or the gameObject or
		// GetComponent access on the result fails.
		bg_fail = transform.FindChild("gameover_failed_bg").gameObject;
		bg_complete = transform.FindChild("gameover_complete_bg").gameObject;

		nextButton = transform.FindChild("gameover_button_next").GetComponent<DialogButton>();
		restartButton = transform.FindChild("gameover_button_restart").GetComponent<DialogButton>();

		text_headshot_value = transform.FindChild("text_headshot_value").GetComponent<TextMesh>();
		text_reward_value = transform.FindChild("text_reward_value").GetComponent<TextMesh>();
		text_target_objective = transform.FindChild("text_target_objective").GetComponent<TextMesh>();
		text_total_points_value = transform.FindChild("text_total_points_value").GetComponent<TextMesh>();
	}

	public void Show(bool success){

		gameObject.SetActive (true);

		// Both backgrounds go off before one is turned back on, so repeated calls never leave both
		// showing.
		bg_fail.SetActive(false);
		bg_complete.SetActive(false);

		if(success)
			bg_complete.SetActive(true);
		else
			bg_fail.SetActive(true);

		restartButton.gameObject.SetActive (true);

		gameObject.SetActive (true);
	}

	public void Hide()
	{ 
		gameObject.SetActive (false);
	}

	public void SetHeadshotText(int value)
	{ 
		// Adding an empty string turns the int into its decimal text, so 7 is shown as 7.
		text_headshot_value.text = value + string.Empty;
	}

	public int GetHeadshots()
	{ 
		return headshots;
	}

	public void SetRewardValue(string value)
	{ 
		text_reward_value.text = value;
	}

	public void SetTargetObjectiveText(string value)
	{ 
		text_target_objective.text = value;
	}

	public void SetTotalPoints(string value)
	{ 
		text_total_points_value.text = value;
	}

}
