/*
 * On enable each tank copies its health and makes two 2-second timers; Start then finds the object
 * named tank as its player. Update steers toward a random point near that player, drives until
 * within min_distance, picks a new point when the direction timer toggles, and shoots when the
 * firing timer toggles within 20 units.
 */
using UnityEngine;

/// <summary>
/// Tank enemy that wanders near the player, fires when close and takes bomb damage to its own
/// health, copied from the shared Level.enemy.
/// </summary>
public class EnemyHandler : MonoBehaviour {

	private Enemy enemy;
	
	public GameObject Spawner;
	
	public GameObject fire;

	[HideInInspector]
	public Vector3 point;
		
	public float speed = 2;
	public float radius = 50;
	public float power = 200;
	public float normal_power = 70;

	
	private float distanceFromNewPosition;
	
	/// <summary>
	/// This is used as the radius of the random offset around the player, so each target point lies
	/// within 2 units of it.
	/// </summary>
	private float newPositionMinDistance = 2;
	
	private float min_distance = 10;
	
	private float distanceFromPlayer;
	
	private GameObject player;
	
	private Vector3 newPos;

	public GameObject Bullet_prefab;

	private bool isDestroyed;

	public float health;


	public GameObject prefab_timer;
	private Timer changeDirectionTimer;
	private Timer firingTimer;
	
	public GameObject muzzle;

	// Use this for initialization
	void Start () {		
		player = GameObject.Find("tank");	
		newPos = player.transform.position + Random.insideUnitSphere * newPositionMinDistance;
		iTween.LookTo(gameObject, iTween.Hash("looktarget", newPos,"speed",5.0f));			
		
	}
	
		
	private void OnEnable()
	{
		// Health is copied per tank, so bombs on one tank do not change the shared Enemy.Health.
		enemy =MainGame.Instance.Level.enemy;	
		health = enemy.Health;
		changeDirectionTimer = CreateTimer(2.0f);
		changeDirectionTimer.StartTimer();
		firingTimer = CreateTimer(2.0f);
		firingTimer.StartTimer();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(player!=null   && !isDestroyed && !MainGame.Instance.Game.isGamePaused && !MainGame.Instance.Game.isGameOver && !MainGame.Instance.Game.isLevelCompleted)
		{
			distanceFromNewPosition = Vector3.Distance(transform.position, newPos);
			distanceFromPlayer = Vector3.Distance(transform.position, player.transform.position);

			// Firing needs a true Toggle from firingTimer and the player within 20 units; the tank
			// turns toward the player as it shoots.
			if(firingTimer != null && firingTimer.Toggle() && distanceFromPlayer <20)
			{
				iTween.LookTo(gameObject, iTween.Hash("looktarget", player.transform,"speed",5.0f));
				
				Instantiate(Bullet_prefab, Spawner.transform.position,Quaternion.identity);	
				Instantiate(muzzle, Spawner.transform.position,Quaternion.identity);
				GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().EnemyFire();
				
			}
				
			if(changeDirectionTimer.Toggle())
			{
				newPos = player.transform.position + Random.insideUnitSphere * newPositionMinDistance;
				
				// This check uses the distance to the previous target, measured earlier this
				// frame, not the distance to the point just chosen.
				if(distanceFromNewPosition > min_distance)
				{
					iTween.LookTo(gameObject, iTween.Hash("looktarget", newPos,"speed", 5.0f));
				}
			}

            if (distanceFromNewPosition > min_distance)
            {
                // Movement is along the tank's own forward axis, so the heading comes only from
                // the iTween turns; the tank stops once within 10 units of the target.
                transform.Translate(Vector3.forward * Time.deltaTime * speed);
            }
		}
	}
	
	public void OnBombHit(Vector3 explosionPos)
	{
		// Each bomb takes exactly 1 health whatever its force, so a tank with health 3 dies on the
		// third hit. Lethal hits push with power (200) and others with normal_power (70), both
		// over radius 50 with an upward modifier of 3.
		if(!isDestroyed)
		{
			health--;
			if(health <=0)
			{
				isDestroyed =true;
				fire.SetActive(true);			
				transform.rigidbody.AddExplosionForce(power, explosionPos, radius,3.0f);
				GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().EnemyKilled();
			}
			else
			{
				transform.rigidbody.AddExplosionForce(normal_power, explosionPos, radius,3.0f);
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
