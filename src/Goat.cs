/*
 * Aims a water cannon from a joystick. While the water is on and the nozzle ray hits the object
 * named explosion, it shrinks the fire particles each frame until it reports the level complete.
 * Update rotates the body about y and tilts the nozzle from the joystick offset. It then turns the
 * water and its sound on when the FireButton collider is pressed and off on release. Touch
 * platforms track the pressing finger; other platforms use the left mouse button.
 */
using UnityEngine;

public class Goat : MonoBehaviour {
		public GameObject moveJoystickObject;
		private JoyStick moveJoystick;
		public LevelManager lvlmgr;
		public Transform nozle;

		public GameObject fireButton;
		
		RaycastHit hit;

		Ray myRay;
		public GameObject waterParticles;
		public AudioSource waterAudio;
		public GameObject waterControl;
		public ParticleAnimator[] fireAnimator=new ParticleAnimator[2];

		private float  fingerId = -1;

	void Start () {
				
				moveJoystick = moveJoystickObject.GetComponent<JoyStick> ();
		}
		
		void Update ()
		{
		
				// Joystick x in -1..1 turns the body up to 0.5 degrees per frame, and y in -1..1
				// tilts the nozzle up to 40 degrees either way.
				transform.Rotate (0f, moveJoystick.GetPosition ().x * 0.5f, 0f);

				nozle.localRotation=Quaternion.Euler(moveJoystick.GetPosition().y*40,0,0);
				
				if(CheckRaycasting()&& waterParticles.activeSelf)
				{
			
			foreach(ParticleAnimator p in fireAnimator)
			{
			// Each frame on target lowers sizeGrow by 0.005; once a value is below -1,
			// levelComplete is called on every such frame while the ray still hits.
			if(p.sizeGrow>=-1){
				p.sizeGrow-=0.005f;
			}else{
				Debug.Log("Game is Over Successfully ");
				if(waterControl){
				waterControl.SetActive(false);
				}
				lvlmgr.levelComplete(null);
			}
			}
				};
	if((Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer))
	{
		for(int i=0;i<Input.touchCount;i++)
		{
			myRay=Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
			if(Physics.Raycast(myRay,out hit))
			{
				Debug.Log("Ray casted");
				if(hit.collider.transform.name=="FireButton")
				{
					Debug.Log("Fire Button Hit by ray");
					if(Input.GetTouch(i).phase==TouchPhase.Began)
					{
						// Only the finger that pressed the button stops the water, wherever it
						// lifts.
						fingerId=Input.GetTouch(i).fingerId;
						Debug.Log("touch begin, finger id"+fingerId);
						waterParticles.SetActive(true);
						waterAudio.Play();
					}
				}
			}
			if(Input.GetTouch(i).phase==TouchPhase.Ended && Input.GetTouch(i).fingerId==fingerId)
			{
				waterParticles.SetActive(false);
				waterAudio.Stop();
				Debug.Log("touch ended");
				fingerId=-1;
			}
		}
	}else
	{
		Debug.Log("Test");
		
		myRay=Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(myRay,out hit))
		{
			if(hit.collider.transform.name=="FireButton")
			{
				if(Input.GetMouseButtonDown(0) && hit.transform.name=="FireButton")
				{
					waterParticles.SetActive(true);
					waterAudio.Play();
				}
			}
		}	
		// Any left-button release stops the water, wherever the pointer is.
		if(Input.GetMouseButtonUp(0))
		{
			waterParticles.SetActive(false);
			waterAudio.Stop();
		}
	}
}
		public bool CheckRaycasting()
		{
		// The ray starts 2.5 world units toward negative x and 1 unit above the nozzle, and
		// reaches 15.5 units along the nozzle's forward axis.
		Vector3 origin=new Vector3(nozle.transform.position.x -2.5f,nozle.transform.position.y+1,nozle.transform.position.z);
		Vector3 dir=nozle.transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(origin,dir*15.5f,Color.green);
		if(Physics.Raycast(origin,dir,out hit,15.5f))
		{
		Debug.Log("ray hit object:"+hit.transform.name);
			if(hit.transform.name=="explosion"){
				
				return true;
			}
		}
		return false;
		
		}
}
