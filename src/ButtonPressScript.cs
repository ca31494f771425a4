using UnityEngine;

public class ButtonPressScript : MonoBehaviour {

	Ray ray; //Ray to cast to check for button collision
	RaycastHit hit;

	//Cameras to use for casting a ray from
	public Camera hudCamera;
	// Use this for initialization
	void Start () {
		if(!hudCamera){
			//Set the default camera to main
			hudCamera = Camera.main;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			ray = hudCamera.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(ray,out hit)){
				// Matching is by object name, so buttons sharing a name all shrink together.
				if(hit.transform.name == gameObject.transform.name){
					// The tween ignores the time scale so buttons still respond while the game is
					// paused.
					iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0.8f,0.8f,0.8f),"speed",10f,"ignoretimescale",true));
				}
			}
		}
		// On release every button with this script scales back, whether or not it was hit.
		if(Input.GetMouseButtonUp(0)){
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"speed",10f,"ignoretimescale",true));
		}
	}
}
