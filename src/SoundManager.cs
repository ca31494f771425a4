/*
 * Plays sound effects and background music in response to static EventBroadcaster events. Handlers
 * are added in OnEnable and removed in matching pairs in OnDisable. Effects are played with
 * PlayOneShot on this object's own audio source and only when isSound is set. Music uses
 * `backgroundMusic` and depends on isMusic. Game over and level completion replace the music clip,
 * so a later Play from the settings toggle plays whichever clip was set last.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public AudioClip ButtonPressSound;
	public AudioClip RobotChangeSound;
	public AudioClip killSound;
	public AudioClip PopupSound1;
	public AudioClip PopupSound2;
	public AudioClip LoadingMetalSound;
	public AudioClip FiringSound;
	public AudioClip MetalHitSound_1;
	public AudioClip MetalHitSound_2;
	/// <summary>
	/// A separate source for metal hits: giving it a new clip and calling Play cuts off the
	/// previous hit but leaves the one-shot effects on the main source alone.
	/// </summary>
	public AudioSource MetalHitAudioSource;
	public AudioClip ExplosionSound;
	public AudioClip GameOverSound;
	public AudioClip MissionCompletedSound;
	/// <summary>
	/// The only music source; its clip is replaced on game over and on level completion.
	/// </summary>
	public AudioSource backgroundMusic;
	public AudioClip EnemyFiringSound;

	void Start () 
	{
		// Music starts once at Start, and only if isMusic is set.
		PlayBackgroundSound();
	}
	void OnEnable()
	{
		// Each subscription here has a matching removal in OnDisable. An added event needs both,
		// or the static event keeps calling into this object after it is disabled.
		EventBroadcaster.Enemy_killed_Event += HandleEnemy_killed_Event;
		EventBroadcaster.Firing_Event += HandleFiring_Event;
		EventBroadcaster.GamePaused_Event += HandleGamePaused_Event;
		EventBroadcaster.GameResumed_Event += HandleGameResumed_Event;
		EventBroadcaster.EnemyFiringStarted_Event += HandleEnemyFiringStarted_Event;
		EventBroadcaster.LevelCompleted_Event += HandleLevelCompleted_Event;
		EventBroadcaster.GameOver_Event += HandleGameOver_Event;
		EventBroadcaster.Settings_Music_Button_Clicked_Event += HandleSettings_Music_Button_Clicked_Event;
		EventBroadcaster.Popup_Event += HandlePopup_Event;
		EventBroadcaster.LoadingAnimationSound_Event += HandleLoadingAnimationSound_Event;
		EventBroadcaster.EnemyFire_Event += HandleEnemyFire_Event;
		EventBroadcaster.Enemy_Bullet_HitPlayerEvent += Handle_Enemy_Bullet_HitPlayerEvent;
		EventBroadcaster.Player_Bullet_HitTargetEvent += HandlePlayer_Bullet_HitTargetEvent;
		EventBroadcaster.SelectionChange_Event += HandleRobotSelectionChange_Event;
		EventBroadcaster.TouchDown_Click_Event += HandleTouchDown_Click_Event;
		EventBroadcaster.PowerShot_Fired_Event += HandlePowerShot_Fired_Event;
	}
	void OnDisable()
	{
		EventBroadcaster.Enemy_killed_Event -= HandleEnemy_killed_Event;
		EventBroadcaster.Firing_Event -= HandleFiring_Event;
		EventBroadcaster.GamePaused_Event -= HandleGamePaused_Event;
		EventBroadcaster.GameResumed_Event -= HandleGameResumed_Event;
		EventBroadcaster.EnemyFiringStarted_Event -= HandleEnemyFiringStarted_Event;
		EventBroadcaster.LevelCompleted_Event -= HandleLevelCompleted_Event;
		EventBroadcaster.GameOver_Event -= HandleGameOver_Event;
		EventBroadcaster.Settings_Music_Button_Clicked_Event -= HandleSettings_Music_Button_Clicked_Event;
		EventBroadcaster.Popup_Event -= HandlePopup_Event;
		EventBroadcaster.LoadingAnimationSound_Event -= HandleLoadingAnimationSound_Event;
		EventBroadcaster.EnemyFire_Event -= HandleEnemyFire_Event;
		EventBroadcaster.Enemy_Bullet_HitPlayerEvent -= Handle_Enemy_Bullet_HitPlayerEvent;
		EventBroadcaster.Player_Bullet_HitTargetEvent -= HandlePlayer_Bullet_HitTargetEvent;
		EventBroadcaster.SelectionChange_Event -= HandleRobotSelectionChange_Event;
		EventBroadcaster.TouchDown_Click_Event -= HandleTouchDown_Click_Event;
		EventBroadcaster.PowerShot_Fired_Event -= HandlePowerShot_Fired_Event;
	}
	void HandlePowerShot_Fired_Event ()
	{
		if(MainGame.Instance.Game.isSound)
		{
			audio.PlayOneShot(ExplosionSound);
		}
	}
	void HandleTouchDown_Click_Event ()
	{
		if(MainGame.Instance.Game.isSound)
		{
			audio.PlayOneShot(ButtonPressSound);
		}
	}
	void HandleRobotSelectionChange_Event ()
	{
		if(MainGame.Instance.Game.isSound)
		{
			audio.PlayOneShot(RobotChangeSound);
		}
	}
	void HandleEnemy_killed_Event ()
	{
		if(MainGame.Instance.Game.isSound)
		{
			audio.PlayOneShot(killSound);
		}
	}
	void HandlePlayer_Bullet_HitTargetEvent ()
	{
		if(MainGame.Instance.Game.isSound)
		{
			audio.PlayOneShot(FiringSound);
			// The integer overload returns 0..999, so checking for an even number picks either hit
			// clip about half the time.
			if(Random.Range(0,1000)%2==0)
			{
				MetalHitAudioSource.clip = MetalHitSound_1;
				MetalHitAudioSource.Play();
			}
			else
			{
				MetalHitAudioSource.clip = MetalHitSound_2;
				MetalHitAudioSource.Play();
			}
		}
	}
	void Handle_Enemy_Bullet_HitPlayerEvent ()
	{
		if(MainGame.Instance.Game.isSound)
		{
		}
	}
	void HandleEnemyFire_Event ()
	{
		if(MainGame.Instance.Game.isSound)
		{
			audio.PlayOneShot(EnemyFiringSound);
		}
	}
	void HandleLoadingAnimationSound_Event ()
	{
		// Music stops whatever the settings say; only the metal clip depends on isSound.
		backgroundMusic.Stop();
		if(MainGame.Instance.Game.isSound)
		{
		 	audio.PlayOneShot(LoadingMetalSound);
		}
	}
	void HandleFiring_Event ()
	{
		if(MainGame.Instance.Game.isSound)
		{
			audio.PlayOneShot(FiringSound);
		}
	}
	void HandlePopup_Event ()
	{
		if(MainGame.Instance.Game.isSound)
		{
			audio.PlayOneShot(PopupSound2);
		}
	}
	void HandleSettings_Music_Button_Clicked_Event ()
	{
		// Follows the current isMusic value, with Play when true and Stop when false. Play resumes
		// whatever clip is assigned, which may be the game over or mission clip.
		if(MainGame.Instance.Game.isMusic)
		{
			Debug.Log("Music "+MainGame.Instance.Game.isMusic);
			backgroundMusic.Play();
		}
		else
		{
			Debug.Log("Music "+MainGame.Instance.Game.isMusic);
			backgroundMusic.Stop();
		}
	}
	void HandleGameOver_Event ()
	{
		if(MainGame.Instance.Game.isMusic)
		{
			// When isMusic is off, neither the clip nor the playback state changes.
			backgroundMusic.clip = GameOverSound;
			backgroundMusic.Play();
		}
	}
	void HandleLevelCompleted_Event ()
	{
		if(MainGame.Instance.Game.isMusic)
		{
			backgroundMusic.clip = MissionCompletedSound;
			backgroundMusic.Play();
		}
	}
	void HandleEnemyFiringStarted_Event ()
	{
	}
	void HandleGameResumed_Event ()
	{
		if(MainGame.Instance.Game.isSound)
		{
		 	// Resume plays the same clip as pause.
		 	audio.PlayOneShot(PopupSound1);
		}
	}
	void HandleGamePaused_Event ()
	{
		if(MainGame.Instance.Game.isSound)
		{
		 	audio.PlayOneShot(PopupSound1);
		}
	}
	void PlayBackgroundSound () 
	{
		if(MainGame.Instance.Game.isMusic)
		{
			backgroundMusic.Play();
		}
	}
}
