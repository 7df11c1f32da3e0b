/*
 * Turns mouse or touch drags around an on-screen wheel into a steering value. Each drag step adds
 * the change in the pointer's angle around the wheel centre to an accumulated angle, total, in
 * degrees, and writes total / driveScript.divider to driveScript.steer. In the macOS and Windows
 * editors the Horizontal axis also adds to total. After release, total eases back to zero each
 * frame. OnGUI draws the wheel texture rotated by total. OnDown must run before OnDrag so angle1
 * holds the starting angle.
 */
using UnityEngine;
using System;

public class RotationOldDriveScript : MonoBehaviour
{
	public Camera  hcamera;
	bool flag;
	bool isMouseUp;
	Rect  steeringRect;
	Rect  touchRect;
	public GamePlayManager gameplayManager;
	public  Texture2D touchRectTexture;
	public	Texture2D texture_steering;
	float  stx;
	float  sty;
	public DriveScript driveScript;
	public int busNum;
    private  Vector2 p1;
    private  Vector2 p2;
    private  float angle2;
    private  float angle1;
	/// <summary>
	/// Accumulated wheel angle in degrees. A positive sign means clockwise drags, and OnDrag and
	/// OnGUI clamp it to ±270.
	/// </summary>
	private float total;
	float prevtotal;
	bool  isClockwise;
	private bool isPaused;
	/// <summary>
	/// The macOS and Windows editors use keys and mouse instead of touch.
	/// </summary>
	RuntimePlatform Platform ;
	private RaycastHit hit ;

	RaycastHit hit2 ;
	/// <summary>
	/// Index of the touch that began inside touchRect. Only an Ended or Canceled phase at this same
	/// index releases the wheel.
	/// </summary>
	int steeringTouchPoint=0;
	void Pause(bool val)
	{
		isPaused=val;
	}
	void  Start (){
		sty=Utils.getY(300);
		stx=Utils.getX(40);

		flag=false;

		steeringRect= new Rect(stx,sty, Utils.getX(texture_steering.width),Utils.getX(texture_steering.height)); 
		touchRect= new Rect(Utils.getX(-(50)),Utils.getY(200), Utils.getX((100*4)),Utils.getY((100*4)));
		Platform= Application.platform;
		
	}
	
	void  Update (){
		if(!isPaused)
		{
			Ray ray;
			
			ray= hcamera.ScreenPointToRay(Input.mousePosition);
			
			if(Platform==RuntimePlatform.OSXEditor||Platform==RuntimePlatform.WindowsEditor)
			{
				if(UnityEngine.Input.GetAxis("Horizontal")>0)
				{
					isMouseUp=false;
					// A full axis value of 1 adds 8 degrees each frame, so holding it reaches the
					// ±270 limit in about 34 frames.
					total+=UnityEngine.Input.GetAxis("Horizontal")*8;
					driveScript.steer=(total/driveScript.divider);
				}
				
				if(UnityEngine.Input.GetAxis("Horizontal")<0)
				{
					
					isMouseUp=false;
					
					total+=UnityEngine.Input.GetAxis("Horizontal")*8;
					driveScript.steer=(total/driveScript.divider);

				}else if(UnityEngine.Input.GetAxis("Horizontal")==0)
				{
					// A zero axis counts as release, so the return-to-centre block below runs.
					isMouseUp=true;
					
				}
				
				
				if (UnityEngine.Input.GetMouseButtonDown(0)) {

					OnDown(new Vector2(Input.mousePosition.x,Input.mousePosition.y));

					
				}
				if (Input.GetMouseButton(0)) { 
					OnDrag(new Vector2(Input.mousePosition.x,Input.mousePosition.y));

				}
				else if (Input.GetMouseButtonUp(0)) { 
					OnUp();

				}	

			}
			else 
			{
				// With no fingers down the wheel is released, even if no Ended phase was seen.
				if (UnityEngine.Input.touchCount == 0) {
					OnUp();
				}	
				

				for (var ii = 0; ii < Input.touchCount; ii++) {
					Touch touch = Input.GetTouch(ii);
					
					ray= hcamera.ScreenPointToRay(touch.position);


					// Only touches inside touchRect can start or move the wheel. A drag that
					// leaves the rectangle stops steering but does not release it.
					if (touch.phase == TouchPhase.Began && isInBounds(touch.position)) {
						
						
						OnDown(touch.position);
						steeringTouchPoint=ii;
					}
					else if(touch.phase == TouchPhase.Moved && isInBounds(touch.position))
					{
						OnDrag(touch.position);
						
					}
					else if (touch.phase == TouchPhase.Ended) 
					{
						if(ii==steeringTouchPoint)
							OnUp();
						
					}
					else if(touch.phase==TouchPhase.Canceled)
					{
						if(ii==steeringTouchPoint)
							OnUp();
					}
				}	
				
			}
			// Return to centre: each frame moves total toward zero by Utils.getX(14). If a step
			// overshoots, total is set to zero and the return stops. For example, with a step of
			// 14, 20 becomes 6 and then 0.
			if(isMouseUp)
			{
				if(total>0)
				{
					total-=Utils.getX(14);
					if(total<0)
					{
						total=0;
						isMouseUp=false;
					}
					driveScript.steer=total/driveScript.divider;

				}
				else if(total<0)
				{
					total+=Utils.getX(14);
					if(total>0)
					{
						total=0;
						isMouseUp=false;
					}
					driveScript.steer=total/driveScript.divider;

					
				}
				
			}
		}
	}

	
	
	




	bool  isInBounds (Vector2  position) {
		// Flips y so the touch position is measured from the top, in the same coordinates as
		// touchRect.
		Vector2 position2 = new Vector2(position.x, (Screen.height - position.y));
		
		return touchRect.Contains( position2);
	}
	
	void  OnDown (Vector2  touch){
		isMouseUp = false;
		p1 = touch;
		// The wheel centre comes from its GUI rect, with y flipped into screen coordinates so it
		// matches the pointer position.
		angle1 =GetAngleOfLineBetweenTwoPoints(new Vector2( stx+((steeringRect.width)/2),Screen.height-sty-((steeringRect.height)/2)), p1);
		
	}
	

		
		void  OnDrag (Vector2  touch) {
		
		
		angle2 =GetAngleOfLineBetweenTwoPoints(new Vector2(stx+((steeringRect.width)/2),Screen.height-(sty)-((steeringRect.height)/2)), touch);
		// The clamp runs before this step's change is added, so total can pass ±270 by one step
		// until the next clamp here or in OnGUI.
		if(total>270 ){
			
			total=270;
		}
		else if(total<-270)
		{
			total=-270;
			
		}
		// Angles are truncated to whole degrees, so sub-degree movement leaves total unchanged.
		int  Anglestatic = (int)angle1;
		int  Anglevariable = (int)angle2;
		if(Anglestatic!=Anglevariable)
		{
	
			// Both angles below the x axis: the growth of the absolute angle is added. For
			// example, -30 to -40 adds +10. A step that crosses the 0° or ±180° line changes
			// nothing.
			if(Anglestatic<0 && Anglevariable<0)
			{
				total=total+(Mathf.Abs(Anglevariable)-Mathf.Abs(Anglestatic));
				driveScript.steer=(total/driveScript.divider);
				
			}
			
			
			// Both angles above the x axis: the fall of the angle is added. For example, 30 to 20
			// adds +10, so clockwise motion stays positive in both halves.
			if(Anglestatic>0 && Anglevariable>0)
			{
				total=total+ Mathf.Abs(Anglestatic)-Mathf.Abs(Anglevariable);
				driveScript.steer=(total/driveScript.divider);
				
			}	
			// Records whether the last change raised total (clockwise) or lowered it.
			if(total>=prevtotal)
			{
				isClockwise=true;
			}else if(total<=prevtotal)
			{
				isClockwise=false;
			}
			prevtotal=total;
		}
		
		// The current angle becomes the reference for the next drag step, so each step adds only
		// its own increment.
		angle1 = angle2;	
		p1 = touch;
		
	}
	
	void  OnUp (){
		// Keeps the last dragged angle as the reference, then flags release so Update returns the
		// wheel to centre.
		angle1 =angle2;
		isMouseUp=true;
	}
	
	
		
		float GetAngleOfLineBetweenTwoPoints( Vector2 p1,  Vector2 p2)
		{
			float xDiff = (p2.x - p1.x);
			float yDiff = (p2.y - p1.y);
		// Result is in degrees within -180 to 180, measured from p1 toward p2.
		return  Mathf.Atan2(yDiff, xDiff) * Mathf.Rad2Deg;
		}

	

	void OnGUI() {


		
		if(transform != null)
			
		{
			
			// Clamped here as well so the drawn rotation never exceeds ±270, including overshoot
			// left by OnDrag.
			if(total>270 ){
				
				total=270;
			}
			else if(total<-270)
			{
				total=-270;
				
			}
			
			GUI.color=new Color32(255,255,255,150);
			GUI.depth = 2;
			
			GUI.color = new Color32(255,255,255,255);
			
			if(!gameplayManager.gameIsPaued)
			{
			
			// Rotates the GUI matrix around the wheel centre in GUI coordinates. The texture drawn
			// next appears turned by total degrees.
			GUIUtility.RotateAroundPivot(total, new Vector2(stx + (steeringRect.width / 2),sty + (steeringRect.height / 2))); 
				GUI.DrawTexture(steeringRect,texture_steering);
			
			}
		
			
		}
		
	}}
