/*
 * A virtual thumbstick that can be dragged within `radius` of where it started and snaps back when
 * let go. GetPosition reports that offset divided by `radius`. While the round is live, Update
 * sends touch input on Android and iOS, or mouse input elsewhere, to the down, drag and up
 * handlers. A touch must raycast onto this object to claim the stick, and that finger's id is then
 * tracked. The down handler sets the shared `plane` and `v3Offset` that drag reads, so a press
 * must come before any drag.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour 
{
    /// <summary>
    /// Largest distance the knob may move from its rest point, and the divisor in GetPosition: a
    /// knob 1.5 units right with radius 3 gives x = 0.5.
    /// </summary>
    public float radius = 3;
    /// <summary>
    /// Rest position taken in Start; it is both the centre of the clamp and where the knob returns
    /// on release.
    /// </summary>
    private Vector3 oldPosition;
    /// <summary>
    /// -1 means no finger holds the stick; it is set on a Began touch that hits this collider and
    /// cleared on Ended or Canceled.
    /// </summary>
    private float fingerId = -1;
    public GameObject cameraObject;
    private Camera _camera;

    // Use this for initialization
    void Start()
    {
        oldPosition = transform.position;
        _camera = cameraObject.GetComponent<Camera>();
    }
    float dist;
    Vector3 v3Offset;
    Plane plane;
    float distanceOffset;
    Ray ray;
    RaycastHit hit;
    // Update is called once per frame
    void Update()
    {
		// No input is read while paused, after level completion or on game over.
		if(!MainGame.Instance.Game.isGamePaused && !MainGame.Instance.Game.isLevelCompleted && !MainGame.Instance.Game.isGameOver)
		{
	        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	        {
	            for (int i = 0; i < Input.touchCount; i++)
	            {
	                Touch _touch = Input.GetTouch(i);
	                ray = _camera.ScreenPointToRay(new Vector3(_touch.position.x, _touch.position.y, 0));
	                if (Input.GetTouch(i).phase == TouchPhase.Began)
	                {
	                    // Only a press whose ray lands on this object's own collider claims the
	                    // stick.
	                    if (Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.transform == transform)
	                    {
	                        fingerId = Input.GetTouch(i).fingerId;
	                        OnMouseDownEvent(Input.GetTouch(i).position);
	                    }
	                }
	                if (Input.GetTouch(i).phase == TouchPhase.Moved)
	                {
	                    // Moves from other fingers are skipped, so a second touch elsewhere does
	                    // not steer.
	                    if (Input.GetTouch(i).fingerId == fingerId)
	                    {
	                        OnMouseDragEvent(Input.GetTouch(i).position);
	                    }
	                }
	                if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
	                {
	                    if (Input.GetTouch(i).fingerId == fingerId)
	                    {
	                        OnMouseUpEvent(Input.GetTouch(i).position);
	                        fingerId = -1;
	                    }
	                }
	            }
	        }
	        else
	        {
	            // The mouse path has no collider check, so a left press anywhere starts a drag.
	            // Because GetMouseButton is also true on the press frame, a drag runs in that same
	            // frame.
	            ray = _camera.ScreenPointToRay(Input.mousePosition);
	            if (Input.GetMouseButtonDown(0))
	            {
	                OnMouseDownEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));    
	            }
	            if (Input.GetMouseButton(0))
	            {
	                OnMouseDragEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
	            }
	            if (Input.GetMouseButtonUp(0))
	            {
	                OnMouseUpEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
	            }
	        }
		}
    }

    public Vector3 GetPosition()
    {
        // The offset is clamped to `radius`, so each component lies in -1..1: an offset of
        // (0,-3,0) with radius 3 gives (0,-1,0).
        return (transform.position - oldPosition) / radius;
    }

    private void OnMouseDownEvent(Vector2 touch)
    {
        // A camera-facing plane through the knob lets pointer rays meet the knob's depth.
        plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
        Ray ray = _camera.ScreenPointToRay(touch);
        float dist;
        plane.Raycast(ray, out dist);
        // Keeps the grab point relative, so the knob does not jump to centre on the pointer.
        v3Offset = transform.position - ray.GetPoint(dist);
    }
    private void OnMouseDragEvent(Vector2 touch)
    {
        Ray ray = _camera.ScreenPointToRay(touch);
        float dist;
        plane.Raycast(ray, out dist);
        Vector3 currentPosition = ray.GetPoint(dist);
        Vector3 displacement = (currentPosition + v3Offset);
        Vector3 newPosition = displacement - oldPosition;
        // Pointer 5 units right with radius 3 puts the knob 3 units right.
        transform.position = oldPosition + Vector3.ClampMagnitude(newPosition, radius);
    }
    private void OnMouseUpEvent(Vector2 touch)
    {
        transform.position = oldPosition;
    }
}
