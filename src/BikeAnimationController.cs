/*
 * Plays legacy Animation clips for idle, reverse and left or right steering. Once animateReverse
 * sets rev to true, steerLeft and steerRight skip their clips for as long as rev stays true.
 */
using UnityEngine;

public class BikeAnimationController : MonoBehaviour {

	public bool rev =false;

	public Animation animationComponent;
	public Animator animatorComponent;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		float steer = Input.GetAxis("Horizontal");
	
		if(steer > 0){
		}		 
		 if(steer <0){	
		}
		
		
	}

	public void animateIdel(){
		animationComponent.CrossFade("Idel");
	}

	public void animateReverse(){
		rev=true;
		Debug.Log("animation reverse");
		animationComponent.CrossFade("reverse");
	}

	/// <summary>
	/// Divides the angle by maximumSteer. With a maximum of 30, an angle of -15 calls
	/// steerLeft(0.5) and 15 calls steerRight(0.5). Zero, or any magnitude at or beyond
	/// maximumSteer, triggers neither branch.
	/// </summary>
	public void animateSteer(float steerAngle, float maximumSteer)
	{

		Debug.Log("SteerAngle:"+steerAngle + "Max Steer"+ maximumSteer );

		if(steerAngle < 0 && steerAngle > -maximumSteer){

			Debug.Log("steer left");
			steerLeft((-(steerAngle/maximumSteer)));
		}
		if(steerAngle > 0 && steerAngle <maximumSteer){
			Debug.Log("steer right");
			steerRight(steerAngle/maximumSteer);
		}
	}


	public void steerLeft(float speed){
	if(!rev)
			animationComponent.CrossFade("DriveLeft");
	}
	 
	public void steerRight(float speed){
	if(!rev)
			animationComponent.Play("DriveRight");
	}
}
