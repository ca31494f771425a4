/*
 * Each frame it faces target, then moves sideways one unit per second, circling it.
 */
using UnityEngine;

public class RotateAroundObject : MonoBehaviour {
    public Transform target;

	void Start () {
	
	}

    void Update() {
        transform.LookAt(target);

        transform.Translate(Vector3.right * Time.deltaTime);
    }
}
