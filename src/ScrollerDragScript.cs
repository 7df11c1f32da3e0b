/*
 * Makes a vertical slider the throttle for two engines. Each frame Update raycasts from every
 * touch on Android or iPhone, or from the mouse elsewhere. A press on an object tagged Scroller
 * records a grab offset, and a move drags this object vertically at a fixed screen x. The
 * resulting local height, kept between 0.2 and 1.6, goes to both engines' input value. Both
 * engines are set to Starting near the bottom and to Running above it.
 */
using UnityEngine;

[ RequireComponent(typeof(BoxCollider))]
public class ScrollerDragScript : MonoBehaviour
{
		private Vector3 screenPoint;
		private Vector3 offset;
		public GameObject cameraObject;		
		private Camera cam;
		public GameObject LEngine;
		public GameObject REngine;
		public GameObject planeObject;	
		private Rigidbody planeObjectRigidbody;
		public Engine LEngineScript;
		public Engine REngineScript;
	
	private RaycastHit hit;
	private Ray myRay;
	private Ray ray;
	private Touch touch;
	private int Platform;
	private bool isScrollerSelected=false;
	private float oldPositionY;

	void Start ()
	{		
		cam = cameraObject.GetComponent<Camera> ();		
		planeObjectRigidbody = planeObject.GetComponent<Rigidbody> ();
		// The starting world height, put back by Reset.
		oldPositionY=transform.position.y;		
	}
	public void Reset(){
		transform.position=new Vector3(transform.position.x, oldPositionY, transform.position.z);
	}

	void Update ()
	{	
		if (Application.platform == RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer) {
			for (int i = 0; i < Input.touchCount; i++) {
				touch = Input.GetTouch (i);
				ray = cam.ScreenPointToRay (touch.position);
			
				isScrollerSelected=false;
				// A touch counts only while its ray lands on the scroller, so a finger that slides
				// off stops moving it.
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider != null && hit.collider.tag == "Scroller") {

				
						if (touch.phase == TouchPhase.Began) {
							OnMouseDownEvent (touch.position);							
						}
						if (touch.phase == TouchPhase.Moved) {
							OnMouseDragEvent (touch.position);								
						}						
					}
						
				}
			}
		} else {				
			
			ray = cam.ScreenPointToRay(Input.mousePosition);			
			if (Physics.Raycast (ray, out hit)) {
				if (hit.collider != null && hit.collider.tag == "Scroller") {			
					if (Input.GetMouseButtonDown (0)) {						
						OnMouseDownEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));							
					}
					// GetMouseButton is also true on the press frame, so that frame both records
					// the offset and drags.
					if (Input.GetMouseButton (0)) {
						OnMouseDragEvent (new Vector2(Input.mousePosition.x, Input.mousePosition.y));
					}
				}
			}
		}		
	}
	void OnMouseDownEvent (Vector2 touch)
	{
		// Screen x is fixed at Utils.getX(74f) and depth at 10 units, so only the pointer's y
		// moves the slider.
		offset = gameObject.transform.position - cam.ScreenToWorldPoint (new Vector3  (Utils.getX(74f), touch.y, 10f));
	}

	void OnMouseDragEvent (Vector2 touch)
	{				
		float maxValue = 1.6f;
		float minValue = 0.2f;
			
		
		Vector3 curScreenPoint = new Vector3(Utils.getX(74f), touch.y, 10f);	
		Vector3 curPosition = cam.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		// Clamping happens only when the value is out of range, and then local x and z are also
		// set to 0. For example, local y 1.9 becomes (0, 1.6, 0), while 1.0 is left as it is.
		if (transform.localPosition.y <= minValue || transform.localPosition.y >= maxValue)
		{
			float clampedY = Mathf.Clamp(transform.localPosition.y, minValue, maxValue);
			transform.localPosition = new Vector3(0, clampedY, 0);
		}

		Debug.Log("Engine Value:"+transform.localPosition.y);
		LEngineScript.engineInputValue = transform.localPosition.y;
		REngineScript.engineInputValue = transform.localPosition.y;
		
		// At or below 0.4 both engines are set to Starting, otherwise to Running; a value of 0.3
		// gives Starting and 0.5 gives Running.
		if (transform.localPosition.y <= minValue+0.2f)
		{			
			LEngineScript.SetEngineState(Engine.EngineState.Starting);
			REngineScript.SetEngineState(Engine.EngineState.Starting);	
		}
		else
		{
			LEngineScript.SetEngineState(Engine.EngineState.Running);
			REngineScript.SetEngineState(Engine.EngineState.Running);
		}

	}
}
