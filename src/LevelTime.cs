/*
 * Counts the level's time limit down each frame and shows it on the attached TextMesh. When it
 * reaches zero it calls LevelManager.levelFailed and disables itself, so the failure is reported
 * only once.
 */
using UnityEngine;

public class LevelTime : MonoBehaviour {
	private float levelTime;
	private float minutes;
	private float seconds;
	private float hours;

	TextMesh textMesh;
	public LevelManager levelManager;

	// Use this for initialization
	void Start () {
		textMesh = this.gameObject.GetComponent<TextMesh>();
		setLevelTime();
	}
	
	// Update is called once per frame
	void Update () {
		levelTime -= Time.deltaTime; 

		if(levelTime <= 0){
			levelManager.levelFailed(null);
			enabled = false;
		}

		// Example: with 125 seconds left, minutes is 2.08, hours is 0.03 and seconds is 5, so the
		// text shows "2:5"; the minute part counts total minutes, not minutes within the hour.
		calculateTimeValues();

		string time = string.Empty;

		if(hours >1){

			time = time + (int)hours + ":";
		}
		if(minutes >1){
			time = time + (int)minutes + ":";
		}

		time = time + (int)seconds;
		textMesh.text =  time;
	}


	void calculateTimeValues(){

		minutes = levelTime/60;
		hours = minutes/60;
		seconds = levelTime % 60;


	}

	void setLevelTime(){


		switch(GameConstants.levelNo){
		case 0:
			levelTime = 2000;
			break;
		
		case 1:
			levelTime = 120;	//2 minutes
			
			break;
		case 2:
			levelTime = 300;  //5 minutes
			break;

		case 3:
			levelTime = 300;
			break;


		case 4:
			levelTime = 300;
			break;

		case 5:
			levelTime = 300;
			break;

		case 6:
			levelTime = 300;
			break;
		case 7:
			levelTime = 300;
			break;

		case 8:
			levelTime = 300;
			break;
		case 9:
			levelTime = 300;
			break;

		case 10:
			levelTime = 360;
			break;


		case 11:
			levelTime = 300;
			break;
		case 12:
			levelTime = 300;
			break;



		default:
			levelTime = 240;
			break;
		}
		// Stores the starting limit in whole seconds under the "Time" preference.
		PlayerPrefs.SetInt("Time", (int)levelTime);
	}
}
