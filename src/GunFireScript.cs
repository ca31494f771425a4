/*
 * Turns fire input into hits by casting a ray straight ahead from the camera. A normal shot, gated
 * by a Timer that Start makes from a prefab, spawns a bullet object and counts a bullet on the
 * current gun. It then either hands the hit to the enemy's EnemyRobotHandler or leaves dust on
 * other surfaces. A power shot casts the same ray with a blast effect and no gate. Every frame the
 * same ray also sets the crosshair's onTarget flag and picks which enemy the health slider
 * follows.
 */
using UnityEngine;

public class GunFireScript : MonoBehaviour {
    private Ray ray;
    /// <summary>
    /// Shared by Update and both fire handlers; each cast overwrites it, so it is read only right
    /// after its own cast.
    /// </summary>
    private RaycastHit hit;
    private Transform spawner;
    
    public GameObject concreteDustParticle;
    
    public GameObject muzzle;
    public Transform muzzlePosition;
    
    public GameObject prefab_timer;
    private Timer firingTimer;
    private CrosshairHandler crosshair;
    private GameObject cartrigePosition;

    private bool enableCameraView;

    public Camera NormalCamera;
    public GameObject Bullets;

    public GameObject blast_prefab;
    public GameObject bullet_hit_prfeab;

    /// <summary>
    /// Point where the last shot struck an Enemy-tagged collider; misses leave it unchanged.
    /// </summary>
    [HideInInspector]
    public Vector3 enemyBulletHitPosition;

    [HideInInspector]
    public bool isEnemy;

    [HideInInspector]
    public GameObject robot;
    public GameObject enemyHealthSlider;
	// Use this for initialization
	void Start () {
        // 0.2 seconds is the gap handed to the firing Timer; shots go out only when its Toggle
        // returns true.
        firingTimer = CreateTimer(0.2f);
        firingTimer.SetTimeDuration(0.2f);
        firingTimer.StartTimer();
        // Needs a scene object named GameController carrying a GameController component.
        crosshair = GameObject.Find("GameController").GetComponent<GameController>().crosshairHandler;
	}
    void OnEnable()
    {
        // Static events: each subscription here is removed in OnDisable.
        EventBroadcaster.Fire_Button_Click_Event += HandleFire_Button_Click_Event;
        EventBroadcaster.PowerShot_Fired_Event += HandlePowerShot_Fired_Event;
    }

    void OnDisable()
    {
        EventBroadcaster.Fire_Button_Click_Event -= HandleFire_Button_Click_Event;
        EventBroadcaster.PowerShot_Fired_Event -= HandlePowerShot_Fired_Event;
    }

    void HandlePowerShot_Fired_Event()
    {
        GameObject robot = GameObject.Find("GameController").GetComponent<GameController>().playerRobot;
        Vector3 position = NormalCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        // No game over check and no timer here: a power shot is cast whenever the event arrives,
        // and it adds nothing to NumberOfBulletsFired.
        if (Physics.Raycast(NormalCamera.transform.position, NormalCamera.transform.TransformDirection(Vector3.forward), out hit))
        {
            if (hit.collider.transform.tag == "Enemy")
            {
                GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().PlayerBulletHitTargetEvent();
                enemyBulletHitPosition = hit.point;
                GameObject blast = Instantiate(blast_prefab, hit.point, Quaternion.identity) as GameObject;
                // Any Enemy-tagged collider must carry EnemyRobotHandler on the same object; the
                // power shot passes true, the normal shot false.
                hit.collider.gameObject.GetComponent<EnemyRobotHandler>().OnBulletHit(true);
            }
            else
            {
                // Misses show the blast effect too, unlike the normal shot's dust.
                GameObject dustParticle = Instantiate(blast_prefab, hit.point, Quaternion.identity) as GameObject;
            }
            
        }
    }

    void HandleFire_Button_Click_Event()
    {
        
        GameObject robot = GameObject.Find("GameController").GetComponent<GameController>().playerRobot;
        // The robot animation plays on every press, even one that the timer or game over blocks.
        robot.GetComponent<RobotHandler>().SetPlayerRobotAnimation();
        // A lost round fires no more shots, so a held button cannot win it after the loss.
        if (!MainGame.Instance.Game.isGameOver && firingTimer.Toggle())
        {
			// Depth 0 puts the spawn point at the camera, so the bullet object starts there facing
			// the camera's way; the raycast, not this object, decides what is hit.
			Vector3 position = NormalCamera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 0));
            GameObject Clone = (GameObject)Instantiate(Bullets, position, NormalCamera.transform.rotation);
            MainGame.Instance.CurrentGun.NumberOfBulletsFired++;
            if (Physics.Raycast(NormalCamera.transform.position, NormalCamera.transform.TransformDirection(Vector3.forward), out hit))
            {
                if (hit.collider.transform.tag == "Enemy")
                {
                    GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().PlayerBulletHitTargetEvent();
                    enemyBulletHitPosition = hit.point;
                    GameObject blast = Instantiate(bullet_hit_prfeab, hit.point, Quaternion.identity) as GameObject;
                    hit.collider.gameObject.GetComponent<EnemyRobotHandler>().OnBulletHit(false);
                }
                else
                {
                    GameObject dustParticle = Instantiate(concreteDustParticle, hit.point, Quaternion.identity) as GameObject;
                }
            }
            // Raised for each shot that passes the gate, hit or miss.
            GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().FiringEvent();
        }
    }

    void Update()
    {
        Debug.DrawRay(NormalCamera.transform.position, NormalCamera.transform.TransformDirection(Vector3.forward) * 4, Color.red);
        
        // Each frame the centre ray decides whether the enemy health slider shows, which enemy
        // it follows and whether the crosshair is on target.
        crosshair.onTarget = false;
        if (Physics.Raycast(NormalCamera.transform.position, NormalCamera.transform.TransformDirection(Vector3.forward), out hit))
        {
            if (hit.collider.transform.tag == "Enemy")
            {
                crosshair.onTarget = true;
                enemyHealthSlider.SetActive(true);
                enemyHealthSlider.GetComponent<EnemyHealthSlider>().enemy = hit.collider.gameObject;
            }
            else
            {
                // Find sees only active objects, so the slider is turned off only while it is
                // showing.
                if (GameObject.Find("EnemyHealthSlider") != null)
                {
                    enemyHealthSlider.SetActive(false);
                }
            }
        }
        else
        {
            // A ray into empty sky hides the slider too.
            enemyHealthSlider.SetActive(false);
        }
    }

    /// <summary>
    /// Instantiates the timer prefab at the origin and sets its duration; the caller starts it.
    /// </summary>
    private Timer CreateTimer(float delay_)
    {
        GameObject i = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer t = i.GetComponent<Timer>();
        t.SetTimeDuration(delay_);
        return t;
    }
}
