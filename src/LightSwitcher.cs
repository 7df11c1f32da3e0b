/*
 * Turns a set of lights off at Start, then on when the environment is night or foggy night, both
 * at Start and whenever Environment raises its state change event while this is enabled.
 */
using UnityEngine;

public class LightSwitcher : MonoBehaviour {

	public GameObject[] LightsToTurnOn;
	// Use this for initialization
	void Start () {

		for(int i = 0; i<LightsToTurnOn.Length ;i++){
		
			LightsToTurnOn[i].SetActive(false);
		}
		changeLightState(Environment.CurrentEnvironment);
	}
	void OnEnable(){
		
		Environment.EnvoirnmentStateChangeEvent += this.changeLightState;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void changeLightState(Environment.EnvironmentStates state){
		Debug.Log("Current Env: "+ Environment.CurrentEnvironment );
		// Reads Environment.CurrentEnvironment instead of the passed state, and only ever switches
		// lights on.
		if(Environment.CurrentEnvironment == Environment.EnvironmentStates.night || Environment.CurrentEnvironment == Environment.EnvironmentStates.nightFoggy){


			for(int i = 0; i<LightsToTurnOn.Length ;i++){
		
				LightsToTurnOn[i].SetActive(true);
			}

		}
	}

	void OnDisable(){
		Environment.EnvoirnmentStateChangeEvent  -= this.changeLightState;
	}

}
