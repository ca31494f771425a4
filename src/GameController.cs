/*
 * Runs one gameplay round. Start shows the player's robot, hands it to the joystick, unfreezes
 * time, takes the player from the selected level, then resets the round state and the list of
 * usable guns. After that it reacts to static EventBroadcaster events: enemy hits cut the player's
 * health and can end the round, and each kill is counted until the level's enemy count completes
 * it. Pause, reload, gun swap, airstrike and mission start are handled here too. Game over and
 * level completion both wait a few seconds, freeze time with timeScale 0 and show an interstitial
 * ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
    public GameObject[] guns;
    /// <summary>
    /// Robot objects in RobotType order: Robot1, Robot2 and Robot3 map to slots 0, 1 and 2.
    /// </summary>
    public GameObject[] robots;
    public GameObject enemy_Prefab;
    public GameObject tower_Prefab;
	public GameObject textInstructionGameObject;
    public Text MissionObjectiveText;
    public CrosshairHandler crosshairHandler;

    /// <summary>
    /// Unlocked gun types in GunsDictionary enumeration order, rebuilt by InitializeAvailableGuns;
    /// the swap button cycles through it.
    /// </summary>
    private List<GunType> availableGuns;
    [HideInInspector]
    private int availableGunIndex;
    /// <summary>
    /// Kills in this round only, compared by CheckLevelCompleted with the level's enemy count;
    /// lifetime kills go to PlayerPrefs instead.
    /// </summary>
    private int enemyKilledCount;
    private JoyStickObjectMovementScript joystcikObjectMovementScript;
    
    [HideInInspector]
    public GameObject gun;
    [HideInInspector]
    public GameObject playerRobot;

    /// <summary>
    /// Working array and swap variables of generateenemyuniquerandom.
    /// </summary>
    int[] uniquerandom;
    int temp;
    int r;

	// Use this for initialization
	void Start () {

        joystcikObjectMovementScript = FindObjectOfType<JoyStickObjectMovementScript>();

        // InitializeRobot sets playerRobot, so it must run before the joystick is handed the
        // robot.
        InitializeRobot();
        joystcikObjectMovementScript.InitializeJoystickMovingObject(playerRobot);
        // timeScale persists across scene loads, and a previous round ends by setting it to 0, so
        // it is reset here.
        Time.timeScale = 1;

        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(0.5f, 1f);

        MainGame.Instance.Game.isGamePaused = false;
        
        MainGame.Instance.Level = MainGame.Instance.LevelsDictionary[Constants.selectedLevel];
        
        // Player comes from the chosen level, so the health and guns set up below belong to that
        // level's player.
        MainGame.Instance.Player = MainGame.Instance.Level.player;

        // A coroutine runs up to its first yield at once, so round flags, guns and full health are
        // set before Start returns.
        StartCoroutine(InitializeGameValues());

        ManageAds();
    }

    void ManageAds()
    {
        AdMob.StopAdMob();
    }

    void Awake()
    {
    }

    /// <summary>
    /// The events are static, so each handler added here is removed in OnDisable; otherwise a
    /// disabled or destroyed controller would still receive them.
    /// </summary>
    void OnEnable() {
        EventBroadcaster.BulletHitEnemy_Event += HandleBulletHitEnemy_Event;
        EventBroadcaster.Reload_ButtonClickedEvent += HandleReload_ButtonClickedEvent;
        EventBroadcaster.Enemy_killed_Event += HandleEnemy_killed_Event;
        EventBroadcaster.GamePaused_Event += HandleGamePaused_Event;
        EventBroadcaster.GameResumed_Event += HandleGameResumed_Event;
        EventBroadcaster.Enemy_Bullet_HitPlayerEvent += HandleEnemy_Bullet_HitPlayerEvent;
        EventBroadcaster.GameTimeOver_Event += HandleGameTimeOver_Event;
        EventBroadcaster.Headshot_Event += HandleHeadshot_Event;
        EventBroadcaster.SwapGun_Click_Event += HandleSwapGun_Click_Event;
        EventBroadcaster.AirStrikeButtonClicked_Event += HandleAirStrikeButtonClicked_Event;
        EventBroadcaster.MissionStart_Event += HandleMissionStart_Event;

    }

    void OnDisable() {
        EventBroadcaster.BulletHitEnemy_Event -= HandleBulletHitEnemy_Event;
        EventBroadcaster.Reload_ButtonClickedEvent -= HandleReload_ButtonClickedEvent;
        EventBroadcaster.Enemy_killed_Event -= HandleEnemy_killed_Event;
        EventBroadcaster.GamePaused_Event -= HandleGamePaused_Event;
        EventBroadcaster.GameResumed_Event -= HandleGameResumed_Event;
        EventBroadcaster.Enemy_Bullet_HitPlayerEvent -= HandleEnemy_Bullet_HitPlayerEvent;
        EventBroadcaster.GameTimeOver_Event -= HandleGameTimeOver_Event;
        EventBroadcaster.Headshot_Event -= HandleHeadshot_Event;
        EventBroadcaster.SwapGun_Click_Event -= HandleSwapGun_Click_Event;
        EventBroadcaster.AirStrikeButtonClicked_Event -= HandleAirStrikeButtonClicked_Event;
        EventBroadcaster.MissionStart_Event -= HandleMissionStart_Event;
    }

    /// <summary>
    /// Hides every robot, then shows only the one matching the player's RobotType.
    /// </summary>
    public void InitializeRobot()
    {
        for (int i = 0; i < robots.Length; i++)
        {
            robots[i].SetActive(false);
        }

        if (MainGame.Instance.Player.playerRobot.robotType == RobotType.Robot1)
        {
            playerRobot = robots[0];
        }
        else if (MainGame.Instance.Player.playerRobot.robotType == RobotType.Robot2)
        {
            playerRobot = robots[1];
        }
        else if (MainGame.Instance.Player.playerRobot.robotType == RobotType.Robot3)
        {
            playerRobot = robots[2];
        }
        playerRobot.SetActive(true);
    }

    void HandleCivilianKilled_Event()
    {
        GameOver();
    }

    void HandleHeadshot_Event()
    {
        // GetInt gives 0 for a missing key, so the first headshot stores 1; the total is saved at
        // once.
        PlayerPrefs.SetInt(Constants.PLAYER_PREF_TOTAL_HEADSHOTS, PlayerPrefs.GetInt(Constants.PLAYER_PREF_TOTAL_HEADSHOTS) + 1);
        PlayerPrefs.Save();
    }

    void HandleGameTimeOver_Event()
    {
        GameOver();
    }

    /// <summary>
    /// Each hit takes the level enemy's DamageFactor off health. Example: health 30 and factor 10
    /// take three hits, and the third leaves 0 and ends the round.
    /// </summary>
    void HandleEnemy_Bullet_HitPlayerEvent()
    {
        StartCoroutine("ShowOnScreenBlood");
        MainGame.Instance.Player.health -= MainGame.Instance.Level.enemy.DamageFactor;
        Debug.Log("Player Health : " + MainGame.Instance.Player.health);
        // Only the hit that ends a live round calls GameOver; later hits do not end it again.
        if (MainGame.Instance.Player.health <= 0 && !MainGame.Instance.Game.isGameOver)
        {
            MainGame.Instance.Game.isGameOver = true;
            GameOver();
        }
    }

    IEnumerator ShowOnScreenBlood()
    {
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Announces the player's death and marks the round over at once, which stops firing and Escape
    /// pausing, but freezes time and announces game over only after the delay. WaitForSeconds
    /// counts scaled time, so a pause during the delay holds it back.
    /// </summary>
    IEnumerator GameOverCoroutine(float delay)
    {
        GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().PlayerDeadEvent();
        MainGame.Instance.Game.isGameOver = true;
        yield return new WaitForSeconds(delay);
        Time.timeScale = 0;
        
        GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GameOver();
        ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
    }

    void GameOver()
    {
        // Five seconds pass between death and the game over screen.
        StartCoroutine(GameOverCoroutine(5));
    }

    void LevelCompleted()
    {
        StartCoroutine(LevelCompletedCoroutine(3));
    }

    /// <summary>
    /// Unlike game over, nothing is set before the wait, so the round keeps running for the delay.
    /// </summary>
    IEnumerator LevelCompletedCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        
        GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().LevelCompleted();
        MainGame.Instance.Game.isLevelCompleted = true;
        Time.timeScale = 0;

        // Only finishing the highest unlocked level unlocks the next: with levelsUnlocked 3,
        // clearing level 3 makes it 4 and saves it, while replaying level 2 changes nothing.
        if (Constants.selectedLevel == MainGame.Instance.Game.levelsUnlocked)
        {
            MainGame.Instance.Game.levelsUnlocked++;
            PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, MainGame.Instance.Game.levelsUnlocked);
        }
        PlayerPrefs.Save();
        ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
    }

    void HandleGameResumed_Event()
    {
        MainGame.Instance.Game.isGamePaused = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Pause and resume always flip the shared flag and timeScale together; GameTimeScript skips
    /// its ticks while isGamePaused is set.
    /// </summary>
    void HandleGamePaused_Event()
    {
        MainGame.Instance.Game.isGamePaused = true;
        Time.timeScale = 0;
    }

    void HandleEnemy_killed_Event()
    {
        enemyKilledCount++;
        PlayerPrefs.SetInt(Constants.PLAYER_PREF_TOTAL_ENEMIES_KILLED, 1 + PlayerPrefs.GetInt(Constants.PLAYER_PREF_TOTAL_ENEMIES_KILLED));
        CheckLevelCompleted();
    }

    void CheckLevelCompleted()
    {
        // Equality fires once, when the count reaches the level's enemy count exactly; later kills
        // pass it and do not complete the level again.
        if (enemyKilledCount == MainGame.Instance.Level.NumberOfEnemies)
        {
            LevelCompleted();
        }
    }

    IEnumerator InitializeNewEnemy()
    {
        yield return new WaitForSeconds(5);
        GameObject clone = Instantiate(enemy_Prefab, new Vector3(0, 0, 0), transform.rotation) as GameObject;
    }

    void HandleReload_ButtonClickedEvent()
    {
        // An unfired gun is left alone, so reloading a full clip raises no reload event.
        if (MainGame.Instance.GunsDictionary[MainGame.Instance.CurrentGun.Type].NumberOfBulletsFired != 0)
        {
            MainGame.Instance.GunsDictionary[MainGame.Instance.CurrentGun.Type].NumberOfBulletsFired = 0;
            MainGame.Instance.UpdateCurrentGun();
            GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GunReloadEvent();
        }
    }

    void HandleBulletHitEnemy_Event()
    {

    }

    void HandleSwapGun_Click_Event()
    {
        // Wraps to the first gun: with 3 available guns, index 2 goes to 0.
        availableGunIndex = (availableGunIndex + 1) % availableGuns.Count;
        ShowCurrentGun();
    }

    /// <summary>
    /// The available gun at availableGunIndex becomes current, and only its object in guns, which
    /// is indexed by GunType, is shown.
    /// </summary>
    void ShowCurrentGun()
    {
        MainGame.Instance.SetCurrentGun(availableGuns[availableGunIndex]);
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].SetActive(i == (int)availableGuns[availableGunIndex]);
        }
    }

    /// <summary>
    /// The airstrike bombs every tank enemy and tower in the scene, each at its own position.
    /// </summary>
    void HandleAirStrikeButtonClicked_Event()
    {
        foreach (EnemyHandler tank in FindObjectsOfType(typeof(EnemyHandler)))
        {
            tank.OnBombHit(tank.transform.position);
        }
        foreach (TowerHandler tower in FindObjectsOfType(typeof(TowerHandler)))
        {
            tower.OnBombHit(tower.transform.position);
        }
    }

    void HandleMissionStart_Event()
    {
        // Only marks the crosshair as started; GameTimeScript starts its countdown on the same
        // event.
        crosshairHandler.isGameStarted = true;
    }

    IEnumerator InitializeGameValues()
    {
        // Clears every round flag before play, so values left from an earlier round cannot block
        // firing or the timer.
        MainGame.Instance.Game.isGameStarted = false;
        MainGame.Instance.Game.isGamePaused = false;
        MainGame.Instance.Game.isGameOver = false;
        MainGame.Instance.Game.isLevelCompleted = false;
        SetPlayerAssets();
        InitializeAvailableGuns();
        // Health starts full at the player's totalHealth each round.
        MainGame.Instance.Player.health = MainGame.Instance.Player.totalHealth;
        yield return 0;
    }

    void SetPlayerAssets()
    {
        
    }
    
    public void generateenemyuniquerandom()
    {
        // Fills the array with 0 to Length−1, then swaps each slot with one drawn by
        // Random.Range(0, i); since it only swaps, the result is a permutation of those indices.
        for (int i = 0; i < uniquerandom.Length; i++)
        {
            uniquerandom[i] = i;
        }
        for (int i = 0; i < uniquerandom.Length; i++)
        {
            r = Random.Range(0, i);
            temp = uniquerandom[r];
            uniquerandom[r] = uniquerandom[i];
            uniquerandom[i] = temp;
        }
    }

    void InitializeAvailableGuns()
    {
        // MainGame builds GunsDictionary first; only unlocked entries go into availableGuns, and
        // ShowCurrentGun then shows the one at availableGunIndex, 0 on a fresh controller.
        MainGame.Instance.InitializeGuns();
        availableGuns = new List<GunType>();
        if (MainGame.Instance.GunsDictionary != null && MainGame.Instance.GunsDictionary.Count > 0)
        {
            foreach (KeyValuePair<GunType, Gun> entry in MainGame.Instance.GunsDictionary)
            {
                if (!entry.Value.IsLocked)
                {
                    availableGuns.Add(entry.Value.Type);
                }
            }
        }
        ShowCurrentGun();
    }

    void Update()
    {
        // Escape pauses only a live round; after game over or level completion it does nothing.
        if (!MainGame.Instance.Game.isLevelCompleted && !MainGame.Instance.Game.isGameOver)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GamePaused();
            }
        }
    }
}
