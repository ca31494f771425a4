/*
 * Listeners subscribe on the class because the events are static, but raising them goes through
 * instance methods, so callers in this code find the object named EventBroadcaster and get this
 * component. Each method invokes its event synchronously: handlers run in subscription order
 * before the call returns, and an exception from one handler stops the rest and reaches the
 * caller. Every event is parameterless, so listeners learn only that something happened and must
 * read any details from other objects.
 */
using UnityEngine;

/// <summary>
/// Static hub for game-wide events. Each method raises one static event so scene objects can reach
/// listeners through this component. Every event starts with an empty handler, so raising one that
/// nothing listens to does nothing.
/// </summary>
public class EventBroadcaster : MonoBehaviour {

	//#####Touch#################
	public static event EventAction TouchDown_Click_Event = delegate {};
	
	//#####Enemy#################
	public static event EventAction Enemy_killed_Event = delegate {};
	
	/// <summary>
	/// This is raised through EnemyBulletHitPlayer, which EnemyRobotHandler calls when its bullet
	/// tracer starts.
	/// </summary>
	public static event EventAction Enemy_Bullet_HitPlayerEvent = delegate {};
	
	
	//##### Bullet Hit#################
	
	//Player Bullet hits target event
	public static event EventAction Player_Bullet_HitTargetEvent = delegate {};	
	
		
	//Player Bullet Hits enemy event
	public static event EventAction BulletHitEnemy_Event = delegate {};
	
	//Player headshot event
	public static event EventAction Headshot_Event = delegate {};

		
	//#####Player Actions#################
	public static event EventAction Fire_Button_Click_Event = delegate {};
	public static event EventAction Firing_Event = delegate {};
	
	public static event EventAction SwapGun_Click_Event = delegate {};
	public static event EventAction SwapGun_Event = delegate {};
	
	public static event EventAction Reload_ButtonClickedEvent = delegate {};
	public static event EventAction GunReload_Event = delegate {};
	
	
	//#####Airstrike#################
	public static event EventAction AirStrikeButtonClicked_Event = delegate {};
	
	
	//#####Game Event#################
	public static event EventAction GameOver_Event = delegate {};	
	public static event EventAction GamePaused_Event = delegate {};	
	public static event EventAction GameResumed_Event = delegate {};	
	public static event EventAction LevelCompleted_Event = delegate {};
	public static event EventAction HideButtonClicked_Event = delegate {};
	public static event EventAction HealthPackButtonClicked_Event = delegate {};
	/// <summary>
	/// UpdateHealthBar raises this; the event and method names differ.
	/// </summary>
	public static event EventAction UpadteHealthPack_Event = delegate {};
	public static event EventAction SniperViewButtonClicked_Event = delegate {};
	
	public static event EventAction EnemyFiringStarted_Event = delegate {};
	public static event EventAction GameTimeOver_Event = delegate {};
    public static event EventAction Settings_Music_Button_Clicked_Event = delegate {};
    public static event EventAction LoadingAnimationSound_Event = delegate {};

    /// <summary>
    /// Both EnemyHandler and EnemyRobotHandler raise this once per shot.
    /// </summary>
    public static event EventAction EnemyFire_Event = delegate {};

    public static event EventAction Typewriter_Event = delegate {};

    public static event EventAction TowerDestroyed_Event = delegate {};

    public static event EventAction MissionStart_Event = delegate {};

    public static event EventAction PlayerDead_Event = delegate {};

    public static event EventAction PowershotButtonClick_Event = delegate {};

    public static event EventAction SelectionChange_Event = delegate {};
    public static event EventAction PowerShot_Fired_Event = delegate {};

    public static event EventAction Popup_Event = delegate {};
    /// <summary>
    /// Static events keep their subscribers for the life of the program, across scene loads, so a
    /// destroyed listener stays attached unless it unsubscribes.
    /// </summary>
    public void PowerShotFiredEvent()
    {
        PowerShot_Fired_Event();
    }

    public void SelectionChangeEvent()
    {
        SelectionChange_Event();
    }
    public void PowershotButtonClickEvent()
    {
        PowershotButtonClick_Event();
    }

    public void PlayerDeadEvent()
    {
        PlayerDead_Event();
    }
    /// <summary>
    /// This raises MissionStart_Event; the method name is spelled differently.
    /// </summary>
    public void MisionStartedEvent()
    {
        MissionStart_Event();
    }
    public void Typewriter()
    {
        Typewriter_Event();
    }

    public void PlayerBulletHitTargetEvent()
    {
        Player_Bullet_HitTargetEvent();
    }

    public void TowerDestroyedEvent()
    {
        TowerDestroyed_Event();
    }

    public void EnemyFire()
    {
        EnemyFire_Event();
    }

    public void LoadingAnimationSound()
    {
        LoadingAnimationSound_Event();
    }

	public void EnemyFiringStarted()
	{
		EnemyFiringStarted_Event();
	}
	
	/// <summary>
	/// This raises AirStrikeButtonClicked_Event, which is the click event, not a separate strike
	/// event.
	/// </summary>
	public void AirStrike()
	{
		AirStrikeButtonClicked_Event();
	}
	
	
	public void GamePaused()
	{
		GamePaused_Event();
	}
	
	public void GameResumed()
	{
		GameResumed_Event();
	}
	
	public void GameOver()
	{
		GameOver_Event();
	}
	
	public void ReloadButtonClicked()
	{
		Reload_ButtonClickedEvent();
	}
	
	public void GunReloadEvent()
	{
		GunReload_Event();
	}
	
	public void LevelCompleted()
	{
		LevelCompleted_Event();
	}
	
	/// <summary>
	/// EnemyRobotHandler calls this on roughly a third of bullet hits.
	/// </summary>
	public void HeadShot()
	{
		Headshot_Event();
	}
	
	public void BulletHitEnemy()
	{
		BulletHitEnemy_Event();
	}

	public void SwapGunButtonClicked()
	{
		SwapGun_Click_Event();
	}
	
	public void SwapGun()
	{
		SwapGun_Event();
	}

	public void FireButtonClicked()
	{
		Fire_Button_Click_Event();
	}
	
	public void FiringEvent()
	{
		Firing_Event();
	}
	
	
	
	/// <summary>
	/// Both EnemyHandler and EnemyRobotHandler raise this on the killing hit.
	/// </summary>
	public void EnemyKilled()
	{
		Enemy_killed_Event();
	}
		
	/// <summary>
	/// This raises the static TouchDown_Click_Event, which is separate from the instance event of
	/// the same name on DialogButton.
	/// </summary>
	public void ButtonPressed()
	{
		TouchDown_Click_Event();
	}
	
	public void EnemyBulletHitPlayer()
	{
		Enemy_Bullet_HitPlayerEvent();
	}
	
	
	public void HideButtonClicked()
	{
		HideButtonClicked_Event();
	}
	public void SniperViewClicked()
	{
		SniperViewButtonClicked_Event();
	}
	public void HealthPackButtonClicked()
	{
		HealthPackButtonClicked_Event();
	}
	public void UpdateHealthBar()
	{
		UpadteHealthPack_Event();
	}
	
	public void GameTimeOver()
	{
		GameTimeOver_Event();
	}

    public void SettingMusicButtonClicked()
    {
        Settings_Music_Button_Clicked_Event();
    }

    public void PopupEvent()
    {
        Popup_Event();
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
    /// <summary>
    /// Every event here shares this signature: no arguments and no return value.
    /// </summary>
    public delegate void EventAction();
}
