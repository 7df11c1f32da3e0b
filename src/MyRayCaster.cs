/*
 * Casts a ray along the object's local right axis each frame. It shows HingeButton while the ray
 * hits a collider named colliderNameToBeHit within 2 units, and hides the button when nothing is
 * hit. Pressing the button clears attachHinge, which stops these checks, and runs
 * attachHingeFunction once. That method attaches a body through attachHingeOnPlane, makes it
 * non-kinematic, swaps the arrows for the list and path objects, pulls the follow camera back and
 * lowers the vehicle's wanted RPM and steering limit.
 */
using UnityEngine;

public class MyRayCaster : MonoBehaviour {

	public GameObject HingeButton;
	/// <summary>
	/// The ray hitting object.
	/// </summary>
	public GameObject rayHittingObject;
	public string colliderNameToBeHit = string.Empty;
	public AttachHingeJoint attachHingeOnPlane;
	public bool attachHinge = true;
	/// <summary>
	/// The body to be attached.
	/// </summary>
	public Rigidbody[] bodyToBeAttached;
	
	public SmoothFollow smoothFollow;
	public GameObject camArrow;
	public GameObject arrow;
	public GameObject arrow1;
	public GameObject list;
	public GameObject path;
	public GameObject path2;


	public Camera cam;
	private Ray ray;
	public GameObject planeTowTruck;
	private RaycastHit hit;
	public GameObject pathToDisable;
	public Transform camView;
	// Use this for initialization
	void Start () {
		HingeButton.GetComponent<DialogButton> ().TouchDown_Click_Event += onClick;
		camArrow.SetActive (false);
		list.SetActive(false);
		path.SetActive(false);

		ray = new Ray(transform.position, transform.right);
	}


	// Update is called once per frame
	void Update () {
		Debug.DrawRay (transform.position, transform.right, Color.blue, 0.01f);
		// The single Ray is re-aimed every frame, so it follows the object's current position and
		// right axis.
		ray.origin = transform.position;
		ray.direction = transform.right;
		if (attachHinge==true) {
			
			if (Physics.Raycast (ray, out hit, 2f)) {
				Debug.Log("Ray hitting : "+hit.collider.name);
				rayHittingObject = hit.collider.gameObject;
				// A hit on any other collider leaves HingeButton as it was, so the button only
				// hides once the ray hits nothing within 2 units.
				if (hit.collider.name==colliderNameToBeHit) {
					HingeButton.SetActive (true);
				}
			} else {
				rayHittingObject = null;
				HingeButton.SetActive (false);
			}
		}
	}

	void onClick(GameObject sender){

		Debug.Log ("HingeButton Clicked");
		attachHinge = false;
		attachHingeFunction();
	}

	public void attachHingeFunction()
	{
		// Both branches give 0, so the first element of bodyToBeAttached is always the one
		// attached, and the array must have at least one element.
		int index = 0;
		if (GameConstants.levelNo == 2) {
			index = 0;
		}
		attachHingeOnPlane.attach (bodyToBeAttached [index]);
		bodyToBeAttached [index].isKinematic = false;
		arrow.SetActive (false);
		arrow1.SetActive (false);
		HingeButton.GetComponent <DialogButton> ().enabled = false;
		HingeButton.GetComponent <Animation> ().enabled = false;
		if (smoothFollow) {
			smoothFollow.height = 20;
			smoothFollow.distance = 50f;
		}
		camArrow.SetActive (true);
		list.SetActive (true);
		path.SetActive (true);
		path2.SetActive (true);
		if (pathToDisable != null) {
			pathToDisable.SetActive (false);
		}
		// Both settings come from the VehicleControl on the same object as attachHingeOnPlane, so
		// that object must carry one.
		attachHingeOnPlane.gameObject.GetComponent<VehicleControl> ().carSetting.wantedRpm = 300f;
		attachHingeOnPlane.gameObject.GetComponent<VehicleControl> ().carSetting.maxSteerAngle = 12f;
		// A zero Euler rotation puts camView back to its parent's orientation after the camera
		// change.
		camView.localRotation = Quaternion.Euler (0, 0, 0);
		HingeButton.SetActive (false);
	}
	public GameObject getRayHitObject(){
		return rayHittingObject;
	}
}
