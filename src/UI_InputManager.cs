/*
 * Turns HUD presses into game actions by raycasting from hudCamera and branching on the tag of the
 * hit collider. Touches are read for fire and reload on every frame a finger is down, whatever its
 * phase, so a held finger fires each frame. Mouse presses handle the other buttons. IsPopupActive
 * blocks most gameplay buttons. Retry, continue, home and resume skip that check, so they stay
 * usable on popups. Most actions go through the component on the object named "EventBroadcaster".
 */
using UnityEngine;

public class UI_InputManager : MonoBehaviour 
{
	int times=0;
	public Camera hudCamera;
	public GameObject loading;


	// Use this for initialization
	void Start () 
	{
	
	}
	Ray ray;
	RaycastHit hit;
	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount>0)
		{
			for(int i=0;i<Input.touchCount;i++)
			{
				Touch touch = Input.GetTouch(i);
				ray = hudCamera.ScreenPointToRay(touch.position);
				if (Physics.Raycast(ray, out hit))
				{
					if(hit.collider.transform.tag == "FireButtonStriker")
					{
						// Fire is sent without the popup check.
						GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().FireButtonClicked();
					}
					if(hit.collider.transform.tag == "ReloadButton" && !IsPopupActive())
					{
						GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().ReloadButtonClicked();
					}

				}
			}
		}
		if (Input.GetMouseButtonUp(0)) 
		{
				ray = hudCamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit))
				{
					if(hit.collider.transform.tag == "StartMissionButton")
					{
						Debug.Log("Mission Started");
					}
				}
		}
		if (Input.GetMouseButtonDown(0)) 
		{
				ray = hudCamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit))
				{
					 if(hit.collider.transform.tag == "SwapGunButton" && !IsPopupActive())
					{
						GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().SwapGunButtonClicked();
					}
					if(hit.collider.transform.tag == "ZoomButton" && !IsPopupActive())
					{
						
					}
					if(hit.collider.transform.tag == "PauseButton" && !IsPopupActive())
					{
						GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GamePaused();
					}
					if(hit.transform.tag == "RetryButton")
					{
						loading.SetActive(true);
						// Shows the loading object, then reloads the current scene by its index.
						Application.LoadLevel (Application.loadedLevel);
					}
					// Airstrike and health kit also need at least one of that item in the player's
					// store.
					if(hit.transform.tag == "AirStrikeButton"&& MainGame.Instance.Player.storeItems[ItemType.Airstrike].count > 0 && !IsPopupActive())
					{
						GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().AirStrike();
					}
					if(hit.transform.tag == "HealthKitButton" && MainGame.Instance.Player.storeItems[ItemType.HealthKit].count > 0 && !IsPopupActive())
					{
						GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().HealthPackButtonClicked();
					}
					if(hit.collider.transform.tag == "ContinueButton")
					{
						Application.LoadLevel ("LevelSelectionScene");
					}
					if(hit.collider.transform.tag == "HomeButton")
					{
						// The three flags are cleared before MainMenu loads, so later reads of
						// them, such as IsPopupActive, do not find them still set.
						MainGame.Instance.Game.isGamePaused = false;
						MainGame.Instance.Game.isGameOver = false;
						MainGame.Instance.Game.isLevelCompleted = false;
						Application.LoadLevel ("MainMenu");
					}
					if(hit.transform.tag == "ResumeButton")
					{
						GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GameResumed();
					}
				}

		}
	}
	bool IsPopupActive()
	{
		// True when any one of the pause, game over or completed flags is set.
		if(MainGame.Instance.Game.isGamePaused || MainGame.Instance.Game.isGameOver || MainGame.Instance.Game.isLevelCompleted)
		{
			return true;
		}
		else 
			return false;
	}
}
