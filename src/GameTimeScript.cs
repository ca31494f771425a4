/*
 * Shows and runs a countdown for time-based levels. Start shows the level time as mm:ss, or hides
 * the timer for other level types. The mission start event begins a once-per-second tick that
 * counts down while no pause, game over or completion flag is set. At zero it raises GameTimeOver
 * once, which GameController turns into game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimeScript : MonoBehaviour
{
    public Text timeText;
    public GameObject timerContainer;

    private float timer;
    private float minutes;
    private float seconds;
    private bool isTimeOver;
    private bool isTimerStarted;

    // Use this for initialization
    void Start()
    {
        if (MainGame.Instance.Level.LevelType == LevelType.TimeBased)
        {
            timerContainer.SetActive(true);
            timer = MainGame.Instance.Level.LevelTime;
            minutes = Mathf.Floor(timer / 60);
            // Example: LevelTime 125 gives minutes 2 and seconds 5, shown as 02:05.
            seconds = Mathf.RoundToInt(timer % 60);
            timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
        else
        {
            timerContainer.SetActive(false);
        }
        EventBroadcaster.MissionStart_Event += HandleMissionStart_Event;
    }

    void OnDisable()
    {
        EventBroadcaster.MissionStart_Event -= HandleMissionStart_Event;
    }

    void HandleMissionStart_Event()
    {
        InvokeRepeating("UpdateTimer", 1.0f, 1.0f);
    }

    void UpdateTimer()
    {
        if (!MainGame.Instance.Game.isGamePaused && !MainGame.Instance.Game.isGameOver && !MainGame.Instance.Game.isLevelCompleted)
        {
            if (MainGame.Instance.Level.LevelType == LevelType.TimeBased)
            {
                if (timer > 0)
                {
                    timer--;
                    minutes = Mathf.Floor(timer / 60);
                    seconds = Mathf.RoundToInt(timer % 60);

                    if (seconds < 10)
                    {
                        seconds = Mathf.RoundToInt(seconds);
                    }
                    timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
                }
                else
                {
                    // The tick after 00:00 raises time over; isTimeOver keeps later ticks from
                    // raising it again.
                    if (!isTimeOver)
                    {
                        GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().GameTimeOver();
                        isTimeOver = true;
                    }
                }
            }
        }
    }
}
