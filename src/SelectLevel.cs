/*
 * Runs the level-selection scene. Start reads the unlocked-level count from PlayerPrefs, unlocks
 * that many level objects and preselects the highest one. Pressing the mouse on an object named
 * Level1 to Level10 calls Select_Level, which moves the highlight and sets both
 * Constants.selectedLevel and MainGame.Instance.Level. ShowMissionDetails and BackButtonPress
 * switch between the level grid and the mission panel. MissionStart and
 * LevelSelectionNextButtonPress assign the level and player from Constants.selectedLevel, then
 * load the SelectRobot scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour {

    public GameObject[] highlighters;
    public Dictionary<int, bool> levelsDictionary = new Dictionary<int, bool>();
    public GameObject levels;

    public GameObject LoadingView;
    public GameObject MissionDetailsContainer;
    public GameObject LevelcContainer;

    public Text LevelDetailsText;
    public Text LevelTypeText;

    public Image targetImageContainer;
    public Sprite[] target_imgs;

    public GameObject levelSelectionBackButton;
    public GameObject detailsBackButton;

    public GameObject LevelText;

    private EventBroadcaster eventBroadcaster;
    Ray ray;
    RaycastHit hit;

    int levelsUnlocked;

	private void Start () 
    {
        // WaitForSeconds in the coroutines below counts scaled time, so a time scale of 0 would
        // stall them.
        Time.timeScale = 1;
        ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
        eventBroadcaster = FindObjectOfType<EventBroadcaster>();
        levelsUnlocked = PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED);

        // Child i stands for level i + 1. With 3 levels unlocked, children 0, 1 and 2 lose their
        // first child and gain a BoxCollider, which the raycast in Update needs in order to hit
        // them.
        for (int i = 0; i < levels.transform.GetChildCount(); i++)
        {
            if (i < levelsUnlocked)
            {
                levels.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
                levels.transform.GetChild(i).transform.gameObject.AddComponent<BoxCollider>();
            }
        }
        // A stored count from 1 to 10 selects that level. A count of 12 is saved back as 10 and
        // level 10 is selected. A count of 0 or less selects nothing, so the highlight and
        // Constants.selectedLevel keep their earlier values.
        if (levelsUnlocked>0 && levelsUnlocked <= 10)        
        {
            Select_Level(levelsUnlocked);
        }
        else
        {
            if(levelsUnlocked>10)
            {
                PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 10);
                levelsUnlocked = 10;
                Select_Level(10);
            }
        }
    }
    private void Update() 
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }
        
        if(Input.GetMouseButtonUp(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.transform.tag == "BackButton")
                {
                }
            }
        }
        else if (Input.GetMouseButtonDown(0)) 
        {
            // Selection happens on press, not release. The names are compared whole, so "Level1"
            // does not match "Level10".
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit)) 
            {
                if (hit.collider.transform.name == "Level1")
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(1);
                }
                if (hit.collider.transform.name == "Level2") 
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(2);
                } 
                if (hit.collider.transform.name == "Level3") 
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(3);
                }
                if (hit.collider.transform.name == "Level4") 
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(4);
                }                
                if (hit.collider.transform.name == "Level5") 
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(5);
                }
                if (hit.collider.transform.name == "Level6") 
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(6);
                }
                if (hit.collider.transform.name == "Level7") 
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(7);
                }
                if (hit.collider.transform.name == "Level8") 
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(8);
                }
                if (hit.collider.transform.name == "Level9") 
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(9);
                }
                if (hit.collider.transform.name == "Level10") 
                {
                    eventBroadcaster.SelectionChangeEvent();
                    Select_Level(10);
                }
            }
        }
    }

    /// <summary>
    /// Level is 1-based: level 4 shows highlighters[3]. It must lie between 1 and
    /// highlighters.Length and be a key of LevelsDictionary, or the indexing throws. Every
    /// highlighter is switched off first so that only one stays visible.
    /// </summary>
    public void Select_Level(int level = 1) 
    {
        for (int i=0; i< highlighters.Length;i++)
        {
            highlighters[i].SetActive(false);
        }
        highlighters[level-1].SetActive(true);
        Constants.selectedLevel = level;
        MainGame.Instance.Level = MainGame.Instance.LevelsDictionary[Constants.selectedLevel];
    }

    /**
    * SHOW MISSION DETAILS ON PANEL.
    **/
    public void ShowMissionDetails(int selectedLevel) 
    {
        levelSelectionBackButton.SetActive(false);
        detailsBackButton.SetActive(true);

        LevelText.SetActive(false);

        // This call sets the selected level without moving the highlight or
        // MainGame.Instance.Level.
        Constants.selectedLevel = selectedLevel;

        MissionDetailsContainer.SetActive(true);
        LevelcContainer.SetActive(false);

        // Uses the same 1-based mapping as the highlighters: level 4 shows target_imgs[3].
        targetImageContainer.sprite = target_imgs[selectedLevel - 1];
        StartCoroutine(TypeText(MainGame.Instance.LevelsDictionary[Constants.selectedLevel].TargetText));

        // Any level type other than TimeBased is labelled as an enemy-destroying mission.
        if(MainGame.Instance.LevelsDictionary[Constants.selectedLevel].LevelType == LevelType.TimeBased)
        {
            LevelTypeText.text = "BEAT THE TIME";
        }
        else
        {
            LevelTypeText.text = "DESTROY ENEMY";
        }
    }

    /**
   * SHOWS TEXT TYPEWRITER LIKE EFFECT ON PANEL.
   * @param {string} text - PARAM IS STRING OF TARGET TEXT.
   */
    IEnumerator TypeText(string text) 
    {
        // The text is cleared first and then rebuilt one character at a time. Each character plays
        // the typewriter sound and waits 0.02 s, so a 50-character text takes about one second.
        LevelDetailsText.text = string.Empty;
        string word = text;
        foreach (char letter in word.ToCharArray()) 
        {
            GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().Typewriter();
            LevelDetailsText.text += letter;
            yield return new WaitForSeconds(0.02F);
        }
    }

    /*
    * START SELECTED LEVEL.
    */
    IEnumerator StartLevel() 
    {
        Debug.Log("level " + Constants.selectedLevel);
        // The level is assigned again from selectedLevel so the mission shown in the details panel
        // is the one loaded, and the player is taken from it as LevelSelectionNextButtonPress does.
        MainGame.Instance.Level = MainGame.Instance.LevelsDictionary[Constants.selectedLevel];
        MainGame.Instance.Player = MainGame.Instance.Level.player;
        MissionDetailsContainer.SetActive(false);
        LevelcContainer.SetActive(true);
        ShowLoading();
        // The loading view is shown at once; the sound plays after 0.4 s, and the scene loads 1.4
        // s after the start.
        yield return new WaitForSeconds(0.4F);
        GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().LoadingAnimationSound();
        yield return new WaitForSeconds(1.0F);
        Application.LoadLevel("SelectRobot");
    }

    /*
    * SHOW LOADING SCREEN.
    */
    void ShowLoading() 
    {
        LoadingView.SetActive(true);
    }

    public void LevelSelectionBackButtonPress()
    {
        eventBroadcaster.ButtonPressed();
        Application.LoadLevel("MainMenu");
    }

    public void LevelSelectionNextButtonPress()
    {
        // Reads whichever level was last set by Select_Level or ShowMissionDetails.
        MainGame.Instance.Level = MainGame.Instance.LevelsDictionary[Constants.selectedLevel];
        MainGame.Instance.Player = MainGame.Instance.Level.player;
        eventBroadcaster.ButtonPressed();
        Application.LoadLevel("SelectRobot");
    }

     /*
    * WHEN BACK BUTTON PRESS ON MENU PANEL IS PRESS
    */
    public void BackButtonPress()
    {
        eventBroadcaster.ButtonPressed();

        // Undoes each change ShowMissionDetails made, bringing back the level grid, its back
        // button and the level text.
        levelSelectionBackButton.SetActive(true);
        detailsBackButton.SetActive(false);

        MissionDetailsContainer.SetActive(false);
        LevelcContainer.SetActive(true);
        LevelText.SetActive(true);
    }

    public void MissionStart()
    {
        StartCoroutine(StartLevel());
    }
}
