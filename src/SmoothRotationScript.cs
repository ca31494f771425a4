/*
 * Turns the player left and right and tilts the camera pivot up and down by dragging with touches,
 * but only while the game has started and is neither over nor completed. Touch movement adds to
 * the raw angles rotx and roty, and pitch is kept within ±60 degrees. SmoothDamp then eases
 * xSmooth and ySmooth toward those angles, and the smoothed values are written every frame.
 */
using UnityEngine;

public class SmoothRotationScript : MonoBehaviour {

    public float speed = 0.6f;
    public float smoothTime = 0.3f;
    public float rotx;
    private float roty;
    private float xSmooth;
    private float ySmooth;
    private float xVelocity;
    private float yVelocity;

    public Transform cameraPivot;
    public Transform robot;
    public Transform offsetCameraParent;

    public Transform player;

	// Use this for initialization
	void Start () 
    {
        
    }
	
	// Update is called once per frame
    void Update()
    {
        if (!MainGame.Instance.Game.isGameOver && !MainGame.Instance.Game.isLevelCompleted && MainGame.Instance.Game.isGameStarted && Input.touchCount > 0){
            bool turned = false;
            for (int i = 0; i < Input.touchCount; i++)
            {
                // A touch is used if it is in the upper half of the screen, or in the lower half
                // to the right of the first quarter of the width. On a 1080x1920 screen a touch at
                // (100, 200) has x < 270 and y < 960, so it is skipped. A touch exactly on x = 270
                // or y = 960 passes none of the strict tests.
                if (!(
                        (Input.GetTouch(i).position.x > Screen.width / 4 && Input.GetTouch(i).position.y > Screen.height / 2) ||
                        (Input.GetTouch(i).position.x < Screen.width / 4 && Input.GetTouch(i).position.y > Screen.height / 2) ||
                        (Input.GetTouch(i).position.x > Screen.width / 4 && Input.GetTouch(i).position.y < Screen.height / 2)
                    ))
                    continue;

                Touch touch = Input.GetTouch(i);

                // deltaPosition is in pixels since the last frame. A 10-pixel drag to the right
                // with speed 0.6 lowers rotx by 6, which turns the player's yaw by +6 degrees.
                rotx -= touch.deltaPosition.x * speed;
                roty -= touch.deltaPosition.y * speed;

                roty = Mathf.Clamp(roty, -60f, 60f);
                turned = true;
            }

            // Smoothing only advances while a qualifying touch is held, once a frame however many
            // there are.
            if (turned)
            {
                xSmooth = Mathf.SmoothDamp(xSmooth, rotx, ref xVelocity, smoothTime);
                ySmooth = Mathf.SmoothDamp(ySmooth, roty, ref yVelocity, smoothTime);
            }
        }
        // The smoothed angles set yaw and pitch; the other axes keep their Euler angles.
        player.localEulerAngles = new Vector3(player.localEulerAngles.x, -xSmooth, player.localEulerAngles.z);
        cameraPivot.localEulerAngles = new Vector3(ySmooth, cameraPivot.localEulerAngles.y, cameraPivot.localEulerAngles.z);
    }
}
