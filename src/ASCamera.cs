/*
 * Runs a second, cinematic camera that takes over from the main camera at set moments. Start shows
 * the mission popup with the level's target text and hides the main camera, UI panel and joystick
 * until StartGame restores them and announces the mission start. StartASCamera hands the view to
 * this camera for five seconds to watch a given object, and player death hands it over with no
 * timer. Both set a flag that Update reads once to jump the camera beside the target. Every frame
 * it then aims above the target and drifts sideways.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ASCamera : MonoBehaviour {

	public Camera mainCamera;
	public GameObject target;
	public GameObject uiPanel;
	public GameObject joystick;
	public GameObject MissionObjectivePopup;
	public Text missionText;
	public GameObject startGameButton;
	public bool isEnemyAS = false;
	public bool isPlayerDead = false;
	public GameObject playerRobot;


	// Use this for initialization
	void Start () {
		// Paired with the removal in OnDisable, so a disabled camera no longer reacts to player
		// death.
		EventBroadcaster.PlayerDead_Event += HandlePlayerDead_Event;
		startGameButton.SetActive (true);
		MissionObjectivePopup.SetActive (true);

		Debug.Log ("Level Number " + MainGame.Instance.Level.LevelNumber);
		missionText.text = MainGame.Instance.Level.TargetText;

		mainCamera.enabled = false;
		uiPanel.SetActive (false);

		joystick.SetActive(false);
	}

	void OnDisable(){
		EventBroadcaster.PlayerDead_Event -= HandlePlayerDead_Event;
	}
	void HandlePlayerDead_Event ()
	{
		StartPlayerDeadASCamera();
	}
	// Update is called once per frame
	void Update () {
		// Exact-origin check: with the robot at (10,0,2) the camera lands at (5,4,2), so this
		// branch won't fire again.
		if(this.gameObject.transform.position == new Vector3(0, 0, 0))
		{
			target = playerRobot;
			this.gameObject.transform.position = target.transform.position;
			this.gameObject.transform.position += new Vector3(-5, 4, 0);
			this.gameObject.GetComponent<Camera> ().enabled = true;
		}

		if(isEnemyAS)
		{
			this.gameObject.transform.position = target.transform.position;
			this.gameObject.transform.position += new Vector3(-11, 6, 0);
			this.gameObject.GetComponent<Camera> ().enabled = true;
			// Clearing the flag makes the jump happen on one frame only; later frames keep
			// drifting from there.
			isEnemyAS = false;
		}

		if(isPlayerDead)
		{
			target = playerRobot;
			this.gameObject.transform.position = target.transform.position;
			this.gameObject.transform.position += new Vector3(-7, 2, 0);
			this.gameObject.GetComponent<Camera> ().enabled = true;
			isPlayerDead = false;
		}

		// Target must be set before this line; LookAt aims 3 units above it.
		this.transform.LookAt (target.transform.position + new Vector3(0,3,0));
		// Translate is in local space, so combined with LookAt the camera pans around the target
		// at one unit per second.
		this.transform.Translate(Vector3.right * Time.deltaTime);
	}

	public void StartGame()
	{
		mainCamera.enabled = true;
		uiPanel.SetActive (true);
		joystick.SetActive (true);
		startGameButton.SetActive (false);
		MissionObjectivePopup.SetActive (false);
		MainGame.Instance.Game.isGameStarted = true;
		GameObject.Find ("EventBroadcaster").GetComponent<EventBroadcaster> ().MisionStartedEvent ();
	}

	public void StartASCamera(GameObject t)
	{
		target = t;
		startGameButton.SetActive (false);
		mainCamera.enabled = false;
		uiPanel.SetActive (false);
		joystick.SetActive (false);
		isEnemyAS = true;
		// StartPlayerDeadASCamera cancels this timer with StopAllCoroutines.
		StartCoroutine (DisableASCamera());
	}

	/// <summary>
	/// No timer is started here, and a pending enemy shot's timer is stopped, so the main camera
	/// and controls stay off after the player dies.
	/// </summary>
	public void StartPlayerDeadASCamera()
	{
		StopAllCoroutines();
		isPlayerDead = true;
		target = playerRobot;
		startGameButton.SetActive (false);
		mainCamera.enabled = false;
		uiPanel.SetActive (false);
		joystick.SetActive (false);
	}

	IEnumerator DisableASCamera()
	{
		yield return new WaitForSeconds (5);
		mainCamera.enabled = true;
		uiPanel.SetActive (true);
		joystick.SetActive (true);
		isEnemyAS = false;
	}

}
