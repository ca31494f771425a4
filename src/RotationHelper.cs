using UnityEngine;

public class RotationHelper : MonoBehaviour {
	public float multiplier = 1;
	
	// Update is called once per frame
	void Update () {
		// Spins about the local x axis at multiplier×10 degrees per second. A multiplier of 1
		// gives one turn every 36 seconds.
		this.transform.Rotate (Vector3.right * (multiplier*10) * Time.deltaTime);
	}
}
