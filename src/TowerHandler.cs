/*
 * Counts bomb hits on a tower. The second hit marks it destroyed, turns on the fire object and
 * raises the destroyed event just once.
 */
using UnityEngine;

public class TowerHandler : MonoBehaviour {

	public GameObject fire;
	bool isDestroyed = false;
	int hitCount = 2;
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnBombHit(Vector3 hitPoint)
	{
		if(!isDestroyed)
		{
			hitCount--;
			if(hitCount<=0)
			{
				isDestroyed=true;
				fire.SetActive(true);
				GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().TowerDestroyedEvent();
			}
		}
	}
}
