using UnityEngine;

public class GunFireHandler : MonoBehaviour {
    public Camera NormalCamera;
    public GameObject Bullets;

    public int Spread = 2000;


	// Use this for initialization
	void Start () {
        // Spawns one bullet object at the screen centre in world space when the scene starts.
        Vector3 position = NormalCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        GameObject Clone = (GameObject)Instantiate(Bullets, position, NormalCamera.gameObject.transform.rotation);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
