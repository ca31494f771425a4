/*
 * When the hoMove on its root reports a firing position, the robot faces target, plays its bullet
 * tracer and raises EnemyFire on a 0.5-second timer. OnBulletHit subtracts the player's
 * DamageFactor from health, and the killing hit stops hoMove, plays the death animation, starts
 * ASCamera on this robot and raises EnemyKilled.
 */
using UnityEngine;

public class EnemyRobotHandler : MonoBehaviour 
{
	public ParticleSystem bulletTracer;
	private bool isStartedBulletTracer = false;

	private hoMove homove;
	
	private Animator animator;
	
	public Enemy enemy=null;
	
	public float initialHealth;
	public float health;
	
	public GameObject target;
	
	[HideInInspector]
	public Animation anim;
	
	private float damageFactor;
	
	private bool isDead;
	
	// Use this for initialization
	void Start () 
	{	
		anim = gameObject.GetComponentInChildren<Animation>();


		firingTimer = CreateTimer(0.5f);
		firingTimer.SetTimeDuration(0.5f);
		firingTimer.StartTimer();
		
		homove= gameObject.transform.root.GetComponent<hoMove>();			
		animator = gameObject.GetComponentInChildren<Animator>();
		enemy =MainGame.Instance.Level.enemy;
		
		// This writes to the shared Level.enemy, so every user of that object sees Robot1.
		enemy.EnemyRobot = MainGame.Instance.RobotsDictionary[RobotType.Robot1 ] ;
		
		initialHealth = enemy.Health;
		health = enemy.Health;
		
		
		damageFactor = MainGame.Instance.Level.player.DamageFactor;
		
		
		
	}
	
	public GameObject prefab_timer;
	private Timer firingTimer;
	
	// Update is called once per frame
	void Update () {
		if(MainGame.Instance.Game.isGameStarted)
		{
			if(!isDead && homove.isAtFiringPosition)
			{

				transform.LookAt(target.transform);
				
				// isStartedBulletTracer makes EnemyBulletHitPlayer fire once per arrival at the
				// firing position; leaving that position resets the flag, so the next arrival
				// raises it again.
				if(!isStartedBulletTracer && bulletTracer!=null)
				{
					GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().EnemyBulletHitPlayer();

					bulletTracer.Play();
					isStartedBulletTracer =true;
				}
			}
			else 
			{			
				if(bulletTracer!=null )
				{
					bulletTracer.Stop();
					isStartedBulletTracer =false;
				}					
			}

			

			if(isStartedBulletTracer)
			{
				if(firingTimer.Toggle())
				{
                    GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().EnemyFire();
					Debug.Log("is firing");
				}
			}

			
			if(isDead)
			{
				if(bulletTracer!=null )
				{
					bulletTracer.Stop();
				}	
			}
		}
	}
	
	public void OnBulletHit(bool isPowerShot=false)
	{
		if(!isDead)
		{	
			// The hit that takes health to zero or below kills the robot.
			if(health>0)
			{
				// Range(0,1000) yields 0 to 999, and 334 of those are multiples of 3, so about a
				// third of hits raise HeadShot; the damage is the same either way.
				if(UnityEngine.Random.Range(0,1000)%3==0)
				{
					GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().HeadShot();
				}
				
				if(isPowerShot)
				{
					// With damageFactor 10 and health 100, normal hits kill in 10 shots and power
					// shots kill in 5.
					health = health - damageFactor * 2;
				}
				else
				{
					health = health - damageFactor;
				}
			}
			if(health<=0)
			{
				homove.Stop();
				
				anim["die_back"].speed = 0.5f;
				
				anim.Play("die_back");
				
				isDead = true;
				
				GameObject.Find("ASCamera").GetComponent<ASCamera>().StartASCamera(gameObject);

				GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().EnemyKilled();
			}
		}
		
	}
	
	
	
	
	
	
	
	
	
	
	private Timer CreateTimer(float delay_)
	{
		GameObject TimerObj = (GameObject)Instantiate(prefab_timer, Vector3.zero,Quaternion.identity);
		Timer obj = TimerObj.GetComponent<Timer>();
		obj.SetTimeDuration(delay_);		
		return obj;
	}
	
}
