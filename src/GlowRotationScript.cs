using UnityEngine;

public class GlowRotationScript : MonoBehaviour {
	public float speed = 1.0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns speed degrees per frame about local -Z, so spin follows frame rate.
		transform.Rotate(Vector3.back * speed);
	}
}
