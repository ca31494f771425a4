/*
 * Turns Canvas button callbacks into game actions, mostly by calling EventBroadcaster methods.
 * Fire works as a held flag: FireButtonPressed sets isFiring, FireButtonReleased clears it, and
 * FixedUpdate sends a fire event on every physics step while the flag is up. Pause, zoom, gun swap
 * and fire presses are ignored once the round is over, paused or completed. Home, retry and
 * continue reload scenes.
 */
using UnityEngine;

public class CanvasInputManager : MonoBehaviour {

	ASCamera asCamera;
	/// <summary>
	/// RobotHandler reads this flag every frame to start and stop its bullet traces and to keep the
	/// idle clip from replacing the shoot clip.
	/// </summary>
	public bool isFiring;
	EventBroadcaster eventBroadcaster;
	Ray ray;
	RaycastHit hit;

	void Start () {
		asCamera=GameObject.FindObjectOfType<ASCamera>();
		eventBroadcaster = GameObject.FindObjectOfType<EventBroadcaster>();
		
	}

	/// <summary>
	/// Firing is tied to the fixed timestep, not to the frame rate. If the enemy camera is active,
	/// the fire event for this step is still sent, and then the flag is cleared.
	/// </summary>
	void FixedUpdate () {
		if(isFiring)
		{
			eventBroadcaster.FireButtonClicked();
		}
		if(asCamera.isEnemyAS)
		{
			isFiring=false;
		}
	}

	public void FireButtonPressed(){
		if(!MainGame.Instance.Game.isGameOver  && !MainGame.Instance.Game.isGamePaused && !MainGame.Instance.Game.isLevelCompleted){
			isFiring=true;
			
			
		}
	}
	
	/// <summary>
	/// Release always stops firing, so a button let go while paused or after the round ends does
	/// not keep firing.
	/// </summary>
	public void FireButtonReleased(){
		isFiring=false;
	}

	public void PowershotButtonClicked(){
		GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().PowershotButtonClickEvent();
	}
	
	public void ZoomButtonClicked(){
		if(!MainGame.Instance.Game.isGameOver  && !MainGame.Instance.Game.isGamePaused && !MainGame.Instance.Game.isLevelCompleted){
		}
	}
	
	public void PauseButtonClicked(){
		
		if(!MainGame.Instance.Game.isGameOver  && !MainGame.Instance.Game.isGamePaused && !MainGame.Instance.Game.isLevelCompleted){
			GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().ButtonPressed();
			GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GamePaused();
		}
	}
	
	public void HomeButonClicked(){
		GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().ButtonPressed();
		GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GameResumed();
		// Loads the scene named MainMenu after both broadcasts.
		Application.LoadLevel("MainMenu");
	}
	
	public void RetyrButtonClicked(){
		GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().ButtonPressed();
		// Reloads the current scene by its index, which restarts the level from the start.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void ResumeButtonClicked(){
		GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().ButtonPressed();
		GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GameResumed();
	}
	
	public void ContinueButtonClicked(){
		GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().ButtonPressed();
		Application.LoadLevel("LevelSelectionSceneNew");
	}
	
	public void ChangeGunButtonClicked(){
		if(!MainGame.Instance.Game.isGameOver  && !MainGame.Instance.Game.isGamePaused && !MainGame.Instance.Game.isLevelCompleted){
			GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().SwapGunButtonClicked();
		}
	}
}
