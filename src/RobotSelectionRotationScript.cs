using UnityEngine;

public class RobotSelectionRotationScript : MonoBehaviour {

	public float speed = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns speed degrees per frame about the downward axis, so the spin rate follows the
        // frame rate.
        transform.Rotate(Vector3.down * speed);
	}
}
