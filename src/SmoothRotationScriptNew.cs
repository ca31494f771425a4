/*
 * Rotates this object from touches whose HUD-camera ray hits a collider tagged RotationArea. Each
 * pixel dragged changes the target angle by 0.4 degrees, and pitch is clamped to between -30 and
 * 10 degrees. SmoothDamp runs every frame, so the object keeps easing toward the target for about
 * smoothTime after the finger lifts.
 */
using UnityEngine;

public class SmoothRotationScriptNew : MonoBehaviour {

    public Camera hudCamera;
    public float speed = 5.0f;
    public float smoothTime = 0.3f;
    public float rotx;
    private float roty;
    private float xSmooth;
    private float ySmooth;
    private float xVelocity;
    private float yVelocity;

    Ray ray;
    RaycastHit hit;

	// Use this for initialization
	void Start () 
	{
        
    }
	
	// Update is called once per frame
	void Update () 
	{
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                ray = hudCamera.ScreenPointToRay(touch.position);
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.transform.tag == "RotationArea")
                    {
                        rotx -= touch.deltaPosition.x * 0.4f;
                        roty -= touch.deltaPosition.y * 0.4f;
                        roty = Mathf.Clamp(roty, -30f, 10f);
                    }
                }
            }
        }

        xSmooth = Mathf.SmoothDamp(xSmooth, rotx, ref xVelocity, smoothTime);
        ySmooth = Mathf.SmoothDamp(ySmooth, roty, ref yVelocity, smoothTime);

        transform.localEulerAngles = new Vector3(ySmooth, -xSmooth, 0);
	}
}
