/*
 * Rebuilds the sprite's screen rectangle each frame and tests the mouse against it, animating
 * scale with iTween on press and release. Start stores the rest scale in px and py as the base for
 * every tween. SetActive(false) stops all input handling.
 */
using UnityEngine;

/// <summary>
/// Sprite button hit-tested against the mouse each frame. It raises TouchDown_Click_Event on
/// release inside its screen rect, TouchBegin_Click_Event on a press inside it, and
/// TouchDrag_Click_Event once when a press that began on it slides out.
/// </summary>
public class DialogButton : MonoBehaviour {
	
	private bool isActive=true;
	public Sprite texture1;
	public Sprite texture2;
	public bool hasTexture;
	private bool isTouchDown;
	private bool isDraggedOut;
	private SpriteRenderer render;
	private float px;
	private float py;
	
	public event System.Action<GameObject> TouchDown_Click_Event;
	public event System.Action<GameObject> TouchBegin_Click_Event;
	public event System.Action<GameObject> TouchDrag_Click_Event;
	// Use this for initialization
	void Start () {

		Screen.orientation = ScreenOrientation.LandscapeLeft; 		
		Utils.makeMultiresObject (this.transform);
		// Read after Utils.makeMultiresObject runs, so any scale it applies becomes the rest size.
		// The pressed size adds 0.05 to x and y.
		px = this.transform.localScale.x;
		py = this.transform.localScale.y;
		render = this.gameObject.GetComponent<SpriteRenderer>();
	}
	
	public void SetActive(bool s){
		this.isActive = s;
	}
	
	public bool GetActive(){
		return this.isActive;	
	}
	
	// Update is called once per frame
	void Update () {
		if (isActive){
			
			// Flips y because Input.mousePosition counts from the bottom, while createRect builds
			// a top-origin rect.
			Vector2 pos = new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y);
			if(Input.GetMouseButtonDown(0)){
				if(createRect().Contains(pos)){
					this.isTouchDown = true;
					this.isDraggedOut = false;
					if(TouchBegin_Click_Event != null)
						TouchBegin_Click_Event(gameObject);
					if(hasTexture)
						render.sprite= texture2;
					iTween.ScaleTo(this.transform.gameObject, iTween.Hash("x",px+0.05f,"y",py+0.05f,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
				}
			}
			
			// While the button is held, it stays enlarged only if the press began on it and the
			// pointer is still inside. Otherwise it shrinks back, and the first slide-out raises
			// TouchDrag once per press.
			if(Input.GetMouseButton(0)){
				if(createRect().Contains(pos) && isTouchDown){
					if(hasTexture)
						render.sprite = texture2;
					iTween.ScaleTo(this.transform.gameObject, iTween.Hash("x",px+0.05f,"y",py+0.05f,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
				}
				else{
					iTween.ScaleTo(this.transform.gameObject, iTween.Hash("x",px,"y",py,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
					if(isTouchDown && !isDraggedOut){
						isDraggedOut = true;
						if(TouchDrag_Click_Event != null)
							TouchDrag_Click_Event(gameObject);
					}
				}
			}
			else if(Input.GetMouseButtonUp(0)){
				if(hasTexture)
					render.sprite = texture1;
				if(isTouchDown){
					this.isTouchDown = false;
					iTween.ScaleTo(this.transform.gameObject, iTween.Hash("x",px,"y",py,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
				}
				if(createRect().Contains(pos) && TouchDown_Click_Event != null)
					TouchDown_Click_Event(gameObject);
				
			}
			
		}
	}
	
	/// <summary>
	/// Builds a rect the size of the sprite, scaled by Utils.getX and getY, centered on this
	/// object's screen point, with y flipped to match the coordinates built in Update.
	/// </summary>
	private Rect createRect(){		
		return new Rect (Camera.main.WorldToScreenPoint (this.transform.position).x - Utils.getX (render.sprite.rect.width) / 2,
		                 Screen.height - Camera.main.WorldToScreenPoint (this.transform.position).y - Utils.getY (render.sprite.rect.height) / 2,
		                 Utils.getX (render.sprite.rect.width), 
		                 Utils.getY (render.sprite.rect.height));
	}
}
