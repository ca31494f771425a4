/*
 * Holds shared session state with no logic of its own: sound and music settings, round flags that
 * GameController clears and sets, the current and unlocked level numbers and an enemy damage
 * factor. Other classes read and write it through MainGame.Instance.Game.
 */
using UnityEngine;

public class Game : MonoBehaviour {

    public Game() 
    {
    }

    public bool isPlayingFirstTime
    {
        get;
        set;
    }

    public bool isSharedOnFacebook
    {
        get;
        set;
    }

    public bool isRemovedAds
    {
        get;
        set;
    }

    public bool isSound
    {
        get;
        set;
    }

    public bool isMusic
    {
        get;
        set;
    }

    public bool isGameStarted
    {
        get;
        set;
    }

    public bool isGameOver
    {
        get;
        set;
    }

    public bool isGamePaused
    {
        get;
        set;
    }

    public bool isLevelCompleted
    {
        get;
        set;
    }

    public int currenLevel
    {
        get;
        set;
    }

    public int levelsUnlocked
    {
        get;
        set;
    }

    public float enemyDamageFactor
    {
        get;
        set;
    }

    public bool mainMenuAdDisplayed
    {
        get;
        set;
    }
}
