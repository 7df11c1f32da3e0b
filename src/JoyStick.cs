/*
 * Turns a draggable knob into an analog stick. A press fixes a plane facing the camera through the
 * knob, a drag moves the knob to the pointer on that plane within radius of its start position,
 * and release snaps it back. GetPosition returns that offset divided by radius. On touch platforms
 * only a touch that began on this collider is tracked, by fingerId; with a mouse, a press anywhere
 * starts a drag.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {
	
	
	/// <summary>
	/// Rest position captured in Start; drag offsets and GetPosition are both measured from it.
	/// </summary>
	private Vector3 oldPosition;
	public float radius = 3f;
	public GameObject cameraObject;
	private Camera _camera;
	private float fingerId = -1;
	private float dist;
	private Vector3 v3Offset;
	private Plane plane;
	private float distanceOffset;

	private Ray ray;
	private RaycastHit hit;
	public bool joystickEnabled = true;

	void Start () {
		// Cache old position to calculate delta
		oldPosition = transform.position;
		
		_camera = cameraObject.GetComponent <Camera>();
	}
	
	void Update () {
	
	if (joystickEnabled)  
		{	

				// touch logic

		if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer)
		{
			for(int i=0;i<Input.touchCount;i++)
			{
				ray = _camera.ScreenPointToRay(Input.GetTouch(i).position);
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					
					if (Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.transform == transform)
					{
					
						fingerId = Input.GetTouch(i).fingerId;
							OnMouseDownEvent(Input.GetTouch(i).position);
					}
				}
			
			if(Input.GetTouch(i).phase==TouchPhase.Moved)
			{			// Do the dragging logic

			if(Input.GetTouch(i).fingerId==fingerId)
				OnMouseDragEvent(Input.GetTouch(i).position);
			}
			
			if(Input.GetTouch(i).phase==TouchPhase.Ended || Input.GetTouch(i).phase==TouchPhase.Canceled)
			{	
				// Catched that finger exits, set it as finished

				if(Input.GetTouch(i).fingerId==fingerId){
					OnMouseUpEvent(Input.GetTouch(i).position);
					// Resetting to -1 ignores further moves until a new touch begins on the knob.
					fingerId=-1;
				}
			}

		}
		}else
		{
			ray = _camera.ScreenPointToRay(Input.mousePosition);
			if(Input.GetMouseButtonDown(0))
			{
				OnMouseDownEvent(new Vector2 ( Input.mousePosition.x, Input.mousePosition.y ) );
			}
			
			if(Input.GetMouseButton(0)){
				OnMouseDragEvent(new Vector2 ( Input.mousePosition.x, Input.mousePosition.y ));
			}
			if(Input.GetMouseButtonUp(0)){
				OnMouseUpEvent(new Vector2 ( Input.mousePosition.x, Input.mousePosition.y ));
			}
		}
		}
}

	public Vector3 GetPosition() {
		// With radius 3 and the knob 1.5 units right of rest, x is 0.5; components stay within
		// -1..1 because drags clamp the offset's length to radius.
		return (transform.position - oldPosition) / radius;
	}

	private void OnMouseDownEvent(Vector2 touch) {
		plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
		Ray touchRay = _camera.ScreenPointToRay(touch);
		plane.Raycast(touchRay, out distanceOffset);
		// Keeping the gap between knob and touch point stops the knob jumping under the finger
		// when the drag starts.
		v3Offset = transform.position - touchRay.GetPoint(distanceOffset);  
		
		
	}
	
	private void OnMouseDragEvent(Vector2 touch) {
		Ray touchRay = _camera.ScreenPointToRay(touch);
		plane.Raycast(touchRay, out distanceOffset);
		
		Vector3 end = touchRay.GetPoint(distanceOffset);
		Vector3 target = end + v3Offset;
		Vector3 delta = target - oldPosition;
		// A pointer 6 units from rest with radius 3 leaves the knob 3 units out along the same
		// direction.
		transform.position = oldPosition + Vector3.ClampMagnitude(delta, radius);
	}
	private void OnMouseUpEvent(Vector2 touch) {
		transform.position = oldPosition;
	}

}
