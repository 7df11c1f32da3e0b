/*
 * Turns this object into a draggable on-screen joystick knob that stays within a sphere of
 * `radius` around its starting point and snaps back when released. `Update` reads touches on
 * mobile players and the left mouse button elsewhere, and routes them into the down, drag and up
 * handlers. The down handler must run before any drag, because it sets the drag plane and grab
 * offset that the drag handler reuses. Other scripts poll `GetPosition` for the knob's scaled
 * displacement.
 */
using UnityEngine;

public class JoyStickForklift : MonoBehaviour
{
	private Vector3 oldPosition;
	public GameObject cameraObject;
	Camera _camera;
	public bool verticalMoveOnly = true;
	public bool horizontalMoveOnly = false;
	public float radius = 3;
	/// <summary>
	/// Holds the id of the finger that began the touch on this knob, or -1 when no finger owns it,
	/// so other fingers cannot move the knob.
	/// </summary>
	float fingerId=-1;
	public bool joystickEnabled=true;
	float dist;
	Vector3 v3Offset;
	Plane plane;
	float distanceOffset;
	Ray ray;
	RaycastHit hit;

	
	// Use this for initialization
	void Start ()
	{
		// The rest position is captured once here, and both clamping and `GetPosition` measure
		// from it.
		oldPosition = transform.position;
		_camera = cameraObject.GetComponent<Camera>();
	}
	void Update()
	{

		if (joystickEnabled) {
			if (Application.platform == RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer) {

				for (int c=0; c<Input.touchCount; c++) {
					ray =_camera.ScreenPointToRay(Input.GetTouch(c).position);
					// A touch takes the knob only if its first frame hits this object's own
					// collider.
					if (Input.GetTouch (c).phase == TouchPhase.Began && (Physics.Raycast (ray, out hit) && hit.collider != null && hit.collider.transform==transform )) {
						fingerId=Input.GetTouch(c).fingerId;
						OnMouseDownEvent(Input.GetTouch(c).position);
					}
					
					if(Input.GetTouch(c).phase==TouchPhase.Moved)
					{
						if(Input.GetTouch(c).fingerId==fingerId)
						{
							OnMouseDragEvent(Input.GetTouch(c).position);
						}
					}
					if(Input.GetTouch(c).phase==TouchPhase.Ended || Input.GetTouch(c).phase==TouchPhase.Canceled)
					{
						if(Input.GetTouch(c).fingerId==fingerId)
						{
							OnMouseUpEvent(Input.GetTouch(c).position);
							fingerId=-1;
						}
					}
				}
			}
			else
			{
				ray =_camera.ScreenPointToRay(Input.mousePosition);
				// Unlike the touch path, there is no collider test here, so a press anywhere
				// starts a drag.
				if(Input.GetMouseButtonDown (0))
				{
					OnMouseDownEvent(new Vector2( Input.mousePosition.x,Input.mousePosition.y));
				}
				// This is also true on the press frame, so a drag step follows the down step
				// immediately.
				if(Input.GetMouseButton(0))
				{
					
					OnMouseDragEvent(new Vector2( Input.mousePosition.x,Input.mousePosition.y));
				}
				if(Input.GetMouseButtonUp(0))
				{
					OnMouseUpEvent(new Vector2( Input.mousePosition.x,Input.mousePosition.y));
				}
			}
		}
	}



	/// <summary>
	/// For example, with radius 3 and the knob dragged 1.5 units up, this returns (0, 0.5, 0).
	/// </summary>
	public Vector3 GetPosition()
	{
		return (transform.position - oldPosition) / radius;
	}

	void OnMouseDownEvent(Vector2 touch) {
		// The plane faces the camera through the knob, so screen motion maps onto it.
		plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
		Ray touchRay = _camera.ScreenPointToRay(touch);	
		float distance;
		plane.Raycast(touchRay, out distance);
		// Keeping the gap between the knob and the grab point stops the knob from jumping to the
		// finger.
		v3Offset = transform.position - touchRay.GetPoint(distance);
		
	}
	void OnMouseDragEvent(Vector2 touch) {
		Ray touchRay = _camera.ScreenPointToRay(touch);		
		float distance;
		plane.Raycast(touchRay, out distance);
		Vector3 end = touchRay.GetPoint(distance);
		Vector3 target=end + v3Offset;
		Vector3 delta=target - oldPosition;
		// For example, with radius 3, a delta of (0, 5, 0) becomes (0, 3, 0).
		transform.position = oldPosition+ Vector3.ClampMagnitude (delta, radius);
		// The axis locks zero local coordinates after the clamp, and both flags together leave
		// only z.
		if (verticalMoveOnly) {
			transform.localPosition = new Vector3 (0, transform.localPosition.y, transform.localPosition.z);
		}
		if (horizontalMoveOnly) {
			transform.localPosition = new Vector3 (transform.localPosition.x, 0, transform.localPosition.z);
		}

	}
	void OnMouseUpEvent (Vector2 touch)
	{

		transform.position=oldPosition;
	}
}
