/*
 * Drives the main menu's UI buttons. Play opens level selection, rate and more open store pages,
 * and music toggles and saves the setting. Escape swaps the menu panel for an exit panel whose
 * buttons quit or swap back. Play, rate, more and music each report a press through
 * EventBroadcaster.ButtonPressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuCanvasHandler : MonoBehaviour {

    public GameObject ExitPanel;
    public GameObject MainMenuPanel;

    public Sprite musicOnButton;
    public Sprite musicOffButton;
    public Button musicButtton;

    private EventBroadcaster eventBroadcaster;

    void Start()
    {
        LeadBoltWrapper.LoadInterstitial();
        eventBroadcaster = FindObjectOfType<EventBroadcaster>();
        // The button starts with the sprite the scene gives it; only the off state is set here.
        if (!MainGame.Instance.Game.isMusic)
        {
            musicButtton.GetComponent<Image>().sprite = musicOffButton;
        }
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitPanel.SetActive(true);
            MainMenuPanel.SetActive(false);
        }
    }

    public void PlayButtonClicked()
    {
        eventBroadcaster.ButtonPressed();

        Application.LoadLevel("LevelSelectionSceneNew");
    }

    public void RateButtonClicked()
    {
        eventBroadcaster.ButtonPressed();
        Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
    }

    public void MusicButtonClicked()
    {
        MainGame.Instance.Game.isMusic = MainGame.Instance.Game.isMusic ? false : true;
        // Stored as 1 for on and 0 for off, and saved at once so the choice survives restarts.
        PlayerPrefs.SetInt(Constants.PLAYER_PREF_MUSIC, MainGame.Instance.Game.isMusic ? 1 : 0);
        PlayerPrefs.Save();

        if (!MainGame.Instance.Game.isMusic)
        {
            musicButtton.GetComponent<Image>().sprite = musicOffButton;
        }
        else
        {
            musicButtton.GetComponent<Image>().sprite = musicOnButton;
        }
        eventBroadcaster.ButtonPressed();
        // Raised after the flag changes, so listeners read the new value.
        eventBroadcaster.SettingMusicButtonClicked();
    }

    public void MoreButtonClicked()
    {
        eventBroadcaster.ButtonPressed();
        Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
    }

    public void ExitYes()
    {
        Application.Quit();
    }

    public void ExitNo()
    {
        ExitPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
    }
}
