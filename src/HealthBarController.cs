/*
 * Keeps a health bar's x scale in step with player health. Scale 1 is full, each enemy hit shrinks
 * it by one hit's share of total health, and a health pack restores both health and bar to full.
 */
using UnityEngine;

public class HealthBarController : MonoBehaviour {

    public GameObject healthBar;
    /// <summary>
    /// Share of the bar one hit removes, recomputed on each hit.
    /// </summary>
    private float healthBarWidth;
    private float initialPlayerHealth;
    private float playerHealth;
    

	// Use this for initialization
	void Start () {
        // Stored once at Start; the health pack refills to this value.
        initialPlayerHealth = MainGame.Instance.Player.totalHealth;
        playerHealth = MainGame.Instance.Player.totalHealth;
	}
	
    void Update()
    {

    }

    void OnEnable()
    {
        EventBroadcaster.HealthPackButtonClicked_Event += HandleHealthPackButtonClicked_Event;
        EventBroadcaster.Enemy_Bullet_HitPlayerEvent += HandleEnemy_Bullet_HitPlayerEvent;
    }

    void OnDisable()
    {
        EventBroadcaster.HealthPackButtonClicked_Event -= HandleHealthPackButtonClicked_Event;
        EventBroadcaster.Enemy_Bullet_HitPlayerEvent -= HandleEnemy_Bullet_HitPlayerEvent;
    }

    void HandleHealthPackButtonClicked_Event()
    {
        MainGame.Instance.Player.health = initialPlayerHealth;
        // Adding 1 minus the current x sets x to exactly 1: from 0.4 it adds 0.6.
        healthBar.transform.localScale += new Vector3((1 - healthBar.transform.localScale.x), 0, 0);
    }

    void HandleEnemy_Bullet_HitPlayerEvent()
    {
        UpdateHealthBar();
    }

    public void UpdateHealthBar()
    {
        // At 0 health or below the bar stops shrinking.
        if (MainGame.Instance.Player.health > 0)
        {
            // Each hit shrinks the bar by the level enemy's damage over total health, the share
            // GameController takes off the player. Example: damage 10 on health 100 takes 0.1 off.
            healthBarWidth = MainGame.Instance.Level.enemy.DamageFactor / MainGame.Instance.Player.totalHealth;
            healthBar.transform.localScale += new Vector3(-healthBarWidth, 0, 0);
        }
    }
}
