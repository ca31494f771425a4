/*
 * Shows one of three popups in response to broadcaster events and hides all of them when the game
 * resumes. Handlers are subscribed in OnEnable and removed in OnDisable, so only an enabled
 * manager reacts. ShowPopup clears every popup before activating the requested one.
 */
using UnityEngine;

public class PopUpsManager : MonoBehaviour {
	public GameObject gameOverPopup;
	public GameObject gamePausedPopup;
	public GameObject levelCompletedPopup;
    private enum PopupType { GameOver,GamePaused,LevelCompleted }


	// Use this for initialization
	void Start () {
	
	}

    private void OnEnable(){
        EventBroadcaster.GameOver_Event += HandleGameOver_Event;
        EventBroadcaster.GamePaused_Event += HandleGamePaused_Event;
        EventBroadcaster.LevelCompleted_Event += HandleLevelCompleted_Event;
        EventBroadcaster.GameResumed_Event += HandleGameResumed_Event;
    }

    /// <summary>
    /// Unsubscribing here keeps the static events from calling into a disabled or destroyed
    /// manager.
    /// </summary>
    private void OnDisable(){
        EventBroadcaster.GameOver_Event -= HandleGameOver_Event;
        EventBroadcaster.GamePaused_Event -= HandleGamePaused_Event;
        EventBroadcaster.LevelCompleted_Event -= HandleLevelCompleted_Event;
        EventBroadcaster.GameResumed_Event -= HandleGameResumed_Event;
    }

    void HandleLevelCompleted_Event (){
        ShowPopup(PopupType.LevelCompleted);
    }

    void HandleGamePaused_Event (){
        ShowPopup(PopupType.GamePaused);
    }

    void HandleGameOver_Event (){
        ShowPopup(PopupType.GameOver);
    }

    void HandleGameResumed_Event (){
        DisableAllPopups();
    }

    void ShowPopup(PopupType type){
        // Clearing first keeps at most one popup visible, so pausing after a game over swaps the
        // popups rather than stacking them.
        DisableAllPopups();
        switch(type){
        case PopupType.GameOver:
            gameOverPopup.SetActive(true);
            break;
        case PopupType.GamePaused:
            gamePausedPopup.SetActive(true);
            break;
        case PopupType.LevelCompleted:
            levelCompletedPopup.SetActive(true);
            break;
        }
    }

    /// <summary>
    /// All three popup references must be assigned in the Inspector, since each is used here
    /// without a null check.
    /// </summary>
    void DisableAllPopups(){
        gameOverPopup.SetActive(false);
        gamePausedPopup.SetActive(false);
        levelCompletedPopup.SetActive(false);
    }


}
