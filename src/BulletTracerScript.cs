using UnityEngine;

public class BulletTracerScript : MonoBehaviour {

	public ParticleSystem ps;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Each press and release fires only once, so tracers play only while the button is held.
		if (Input.GetMouseButtonDown(0))
		{
			ps.Play ();
		}
		if(Input.GetMouseButtonUp(0))
		{
			ps.Stop ();
		}
	}
}
