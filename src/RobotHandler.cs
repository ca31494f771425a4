/*
 * Drives the player robot's animation clips and bullet-trace particles. Start subscribes to static
 * EventBroadcaster events (death, power shot, firing), and OnDisable unsubscribes. Update checks
 * the fire button flag on the Canvas's CanvasInputManager to turn traces on and off, and checks
 * JSCommunicator.isMoving to choose between run and idle. After OnDead, the robot is held at the
 * spot where it died.
 */
using UnityEngine;
using System.Collections;

public class RobotHandler : MonoBehaviour {

	private Animator animator;
	[HideInInspector]
	public GameObject Canvas;
	public ParticleSystem bulletTraces;
	public GameObject bulletSpark_prefab;
	/// <summary>
	/// A local copy of the button state, so Play and Stop on bulletTraces run only when the state
	/// changes, not every frame.
	/// </summary>
	private bool isFiring;
	public GameObject spawner;
	
	private JSCommunicator jsCommunicator;
	private bool isPlaying_MovingAnim;
	
	private bool isPowerShot;
	
	private bool isDead;
	
	/// <summary>
	/// Stored by OnDead and written back to the transform each Update.
	/// </summary>
	private Vector3 deadPosition;
	
	
	//  0 - run
	public enum AnimationTrigger
	{
		run,
		idle,
		walk,
		shoot,
	}
	
	void Start () {
		Canvas = GameObject.Find("Canvas");
		animator = GetComponent<Animator>();
		// Start runs only once per component, so if the object is disabled and then enabled again,
		// it gets no more events.
		EventBroadcaster.PlayerDead_Event += HandlePlayerDead_Event;
		EventBroadcaster.PowershotButtonClick_Event += HandlePowershotButtonClick_Event;
		EventBroadcaster.Firing_Event += HandleFiring_Event;
		
		jsCommunicator = GameObject.FindObjectOfType(typeof(JSCommunicator)) as JSCommunicator;
	}

	void HandleFiring_Event ()
	{
		FireAnim();
	}
	void OnDisable(){
		EventBroadcaster.PlayerDead_Event -= HandlePlayerDead_Event;
		EventBroadcaster.PowershotButtonClick_Event -= HandlePowershotButtonClick_Event;
		EventBroadcaster.Firing_Event -= HandleFiring_Event;
	}

	void HandlePowershotButtonClick_Event ()
	{
		StartCoroutine(PlayPowerShot(1f));
	}
	
	/// <summary>
	/// Power shot runs in three timed phases: 0.7 s wind-up, 0.5 s shot, then wind-down.
	/// isPowerShot blocks further power shots and the run/idle switching in Update until the last
	/// phase starts. The shot is not started once dead, and one under way stops at death.
	/// </summary>
	private IEnumerator PlayPowerShot(float speed){
		if(!isPowerShot && !isDead)
		{
			isPowerShot = true;
			
			animation["super_shot_on"].speed = speed;
			animation["super_shot"].speed = speed;
			animation["super_shot_off"].speed = speed;
			
			animation.CrossFade("super_shot_on",0.01f);
			yield return new WaitForSeconds(0.7f);
			if(isDead) yield break;
			
			animation.CrossFade("super_shot",0.01f);
			// The broadcast and the spark at the spawner are sent together at the start of the
			// shot phase.
			GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().PowerShotFiredEvent();
			GameObject spark = (GameObject) Instantiate(bulletSpark_prefab,spawner.transform.position,Quaternion.identity);
			yield return new WaitForSeconds(0.5f);
			if(isDead) yield break;
			animation.Play("super_shot_off");
			// Sets the global time scale back to 1 for the whole game, not just this robot.
			Time.timeScale = 1f;
			isPowerShot = false;		
			
		}
	}
	
	void HandlePlayerDead_Event ()
	{
		OnDead();
	}
	
	void Awake(){
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Keeps searching each frame while null; until one is found, the run branch is skipped.
		if (jsCommunicator == null) {
			jsCommunicator = GameObject.FindObjectOfType(typeof(JSCommunicator)) as JSCommunicator;
		}

		if(bulletTraces!=null){
			if(!isFiring && Canvas.GetComponent<CanvasInputManager>().isFiring){
				isFiring = true;
				bulletTraces.Play();
			}
			
			if(isFiring && !Canvas.GetComponent<CanvasInputManager>().isFiring){
				isFiring = false;
				bulletTraces.Stop();
			}
		}

		// Running wins over idle. While the fire button is held and the robot is not moving,
		// neither clip is played here, so the shoot clip started by FireAnim keeps playing.
		if(!isDead && !isPowerShot && jsCommunicator !=null && jsCommunicator.isMoving){
			animation.Play("run");
			isPlaying_MovingAnim = true;
		}
		else if(!isDead && !isPowerShot && !Canvas.GetComponent<CanvasInputManager>().isFiring) {
			animation.Play("idle_2");
		}
		
		if(isDead){
			transform.position = deadPosition;	
		}
		
	}
	
	/// <summary>
	/// Plays die_back at half speed. Each call restarts the clip and records the current position
	/// again.
	/// </summary>
	public void OnDead(){
		animation["die_back"].speed = 0.5f;
		animation.Play("die_back");
		isDead = true;
		deadPosition = gameObject.transform.position;
	}
	
	public void SetPlayerRobotAnimation(){
		if(!isDead){
			animation.Play("shoot");
		}
	}
	
	public void FireAnim(){
		if(!isDead && !MainGame.Instance.Game.isGameOver){
			Debug.Log("is firing");
			animation.Play("shoot");
		}
		
		// A firing event after death calls OnDead again, which restarts die_back.
		if(isDead){
			OnDead();
		}
	}	
	

}
