/*
 * Orbits a camera around a target transform. Update turns mouse drags in the Windows or macOS
 * editor, or single-finger touch drags on other platforms, into a yaw offset and a clamped height
 * offset, and skips input while the pointer is inside any of three screen rectangles. LateUpdate
 * then eases the camera's yaw and height toward the target's yaw and height plus those offsets,
 * places the camera distance units behind the target along that yaw, and aims it at the target.
 * The damping fields are shared by both methods: a drag raises them to 6 and release drops them to
 * 2, so the camera catches up faster while being dragged.
 */
using System;
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
[Serializable]
public class SmoothFollow : MonoBehaviour
{

    public Transform target;

    public float distance;

    public float height;

    public float heightDamping;

    public float rotationDamping;

    public int fingerId;

    private float wantedRotationAngle;

    private float wantedHeight;

    private Quaternion currentRotation;

    private float currentRotationAngle;

    private float currentHeight;

    private float angle_offsetX;

    private float height_offsetY;

    private Vector3 touch1;

    private Vector3 touch2;

    public int platform;

    public Rect rect1;

    public Rect rect2;

    public Rect rect3;

    public SmoothFollow()
    {
        distance = 10f;
        height = 5f;
        heightDamping = 2f;
        rotationDamping = 3f;
    }

    public virtual void Start()
    {
        // Stored as an int so Update can compare it with the editor platforms; any other platform
        // takes the touch path.
        platform = (int)Application.platform;
    }

    public virtual void SetTarget(Transform obj)
    {
        target = obj;
        // Resets the drag offsets so a new target starts directly behind, at the configured height
        // offset.
        angle_offsetX = 0;
        height_offsetY = height;
    }

    public virtual void Update()
    {
        if (platform == (int)RuntimePlatform.OSXEditor || platform == (int)RuntimePlatform.WindowsEditor)
        {
            // The rects use GUI coordinates with y pointing down, so the upward-growing mouse y is
            // flipped before each test; a pointer inside any rect leaves the offsets untouched.
            if (!rect1.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                if (!rect2.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                    if (!rect3.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            touch1 = Input.mousePosition;
                            // Both start at the press point so the first held frame yields a zero
                            // delta.
                            touch2 = Input.mousePosition;
                        }
                        if (Input.GetMouseButton(0))
                        {
                            int lastX = (int)touch1.x;
                            int currentX = (int)Input.mousePosition.x;
                            int lastY = (int)touch2.y;
                            int currentY = (int)Input.mousePosition.y;
                            // Integer division truncates: a 7-pixel rightward drag adds 3 degrees
                            // of yaw, and a 7-pixel leftward drag subtracts 3.
                            angle_offsetX += (currentX - lastX) / 2;
                            // Dragging up lowers the camera: 40 pixels upward subtracts 2 from the
                            // height offset.
                            height_offsetY -= (currentY - lastY) / 20f;
                            if (!(height_offsetY >= 0))
                                height_offsetY = 0;
                            // The upper clamp scales 50 against a 640-pixel reference height, so
                            // it is 50 on a 640-high screen and 100 on a 1280-high one.
                            if (!(height_offsetY <= getY(50f))) height_offsetY = getY(50f);
                            rotationDamping = 6;
                            heightDamping = 6;
                            touch1 = Input.mousePosition;
                            touch2 = Input.mousePosition;
                        }
                        if (Input.GetMouseButtonUp(0))
                        {
                            rotationDamping = 2;
                            heightDamping = 2;
                        }
                    }
        }
        else
        {
            // The loop condition lets input through only when exactly one touch is present; with
            // two or more fingers, the drag handling is skipped.
            for (int i = 0; i < Input.touchCount && Input.touchCount == 1; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (!rect1.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))) if (!rect2.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))) if (!rect3.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))) {
                            if (touch.phase == TouchPhase.Began)
                            {
                                // Remembers the finger that began the drag so only its Moved
                                // events change the offsets; Ended resets it to -1.
                                fingerId = touch.fingerId;
                                touch1 = touch.position;
                                touch2 = touch.position;
                            }
                            if (touch.phase == TouchPhase.Moved && touch.fingerId == fingerId)
                            {
                                int lastX = (int)touch1.x;
                                int currentX = (int)Input.mousePosition.x;
                                int lastY = (int)touch2.y;
                                int currentY = (int)Input.mousePosition.y;
                                angle_offsetX += (currentX - lastX) / 2;
                                height_offsetY -= (currentY - lastY) / 20f;
                                if (!(height_offsetY >= 0))
                                    height_offsetY = 0;
                                if (!(height_offsetY <= getY(50f))) height_offsetY = getY(50f);
                                touch1 = touch.position;
                                touch2 = touch.position;
                                rotationDamping = 6;
                                heightDamping = 6;
                            }
                            if (touch.phase == TouchPhase.Ended)
                            {
                                fingerId = -1;
                                rotationDamping = 2;
                                heightDamping = 2;
                            }
                        }
            }
        }
    }

    public virtual void LateUpdate()
    {
        // With no target there is nothing to follow, and the camera stays where it is.
        if (!target)
            return;
        wantedRotationAngle = target.eulerAngles.y + angle_offsetX;
        wantedHeight = target.position.y + height_offsetY;
        currentRotationAngle = transform.eulerAngles.y;
        currentHeight = transform.position.y;
        // The factor is the fraction of the gap closed per frame: rotationDamping 3 at 60 fps
        // gives 0.05, so each frame covers 5% of the remaining yaw difference.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = target.position;
        // Backing off along the eased yaw's forward vector puts the camera distance units behind
        // the target before its height is replaced.
        transform.position -= currentRotation * Vector3.forward * distance;
        Vector3 position = transform.position; position.y = currentHeight; transform.position = position;
        // Aiming after positioning keeps the target centred even while yaw and height lag behind.
        transform.LookAt(target);
    }

    public virtual float getX(float valX)
    {
        // Maps a value given against a 960-wide reference screen to the current width; the
        // multiply and divide by 100 cancel, so 480 becomes half of Screen.width.
        float val = valX / 960 * 100;
        return val / 100 * Screen.width;
    }

    public virtual float getY(float valY)
    {
        // Same mapping against a 640-high reference, so 320 becomes half of Screen.height.
        float val = valY / 640 * 100;
        return val / 100 * Screen.height;
    }
}
