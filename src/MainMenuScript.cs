/*
 * Handles clicks on a menu built from colliders. On mouse release it casts a ray from HudCamera
 * and acts on the tag of whatever it hits: loading scenes, quitting, opening store pages or
 * sliding popups with iTween. The settings and rate-us popups share one spot, so opening either
 * first slides both away. The flags settingsPopupDisplayed and isRateUsPopup record which popup is
 * showing.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
	public Camera HudCamera;
	public GameObject rateUs;
	public GameObject settingsPopup;
	public GameObject BottomMenu;
    public GameObject ExitDialogue;


	bool settingsPopupDisplayed;

	SpriteRenderer spriteRenderer;

	Ray ray;
	RaycastHit hit;
	
	bool isRateUsPopup;
		
	// Use this for initialization
	void Start () {
		// Gameplay can leave timeScale at 0, and it persists across scenes, so it is reset here.
		Time.timeScale = 1;
        ManageAds();
	}

    void ManageAds()
    {
        // Only raises the shared flag, the first time this runs while it is clear.
        if (!MainGame.Instance.Game.mainMenuAdDisplayed)
        {
            MainGame.Instance.Game.mainMenuAdDisplayed = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0))
		{
			ray = HudCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				// The checks are separate ifs, but a collider has one tag, so one branch runs per
				// click.
				if(hit.collider.transform.tag == "Yes")
				{
					Application.Quit();
				}
				if(hit.collider.transform.tag == "No")
				{
					ExitDialogue.SetActive(false);
				}
				if(hit.collider.transform.tag == "PlayButton")
				{
					Application.LoadLevel("LevelSelectionScene");
				}
				if(hit.collider.transform.tag == "StatsButton")
				{
					Application.LoadLevel("Stats");
				}
				if(hit.collider.transform.tag == "StoreButton")
				{
					Application.LoadLevel("Store");
				}
				if(hit.collider.transform.tag == "SettingsButton")
                {
					ResetPopUps();
                    
					// A second click closes the popup; ResetPopUps has already slid both off, and
					// the flag is cleared.
					if(!settingsPopupDisplayed)
					{
                        // x −0.5 is the shown position; Utils.getX(-15.5f) is the hidden one used
                        // everywhere else.
                        iTween.MoveTo(settingsPopup, iTween.Hash("x", -0.5f));
						settingsPopupDisplayed = true;
						isRateUsPopup = false;
					}
					else
					{
                        iTween.MoveTo(settingsPopup, iTween.Hash("x", Utils.getX(-15.5f)));
						settingsPopupDisplayed = false;
					}
				}
				if(hit.collider.transform.tag == "RateButton")
				{
					ResetPopUps();
					
					if(!isRateUsPopup)
					{
                        iTween.MoveTo(rateUs, iTween.Hash("x", -0.5f));
						isRateUsPopup = true;
						settingsPopupDisplayed = false;
					}
					else
					{
                        iTween.MoveTo(rateUs, iTween.Hash("x", Utils.getX(-15.5f)));
						isRateUsPopup = false;
					}
				}
				if(hit.collider.transform.tag == "LikeButton")
				{
					Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
                    iTween.MoveTo(rateUs, iTween.Hash("x", Utils.getX(-15.5f)));
					isRateUsPopup=false;
				}
				if(hit.collider.transform.tag == "CancelButton")
				{
                    Debug.Log("cancel button clicked");
                    iTween.MoveTo(rateUs, iTween.Hash("x", Utils.getX(-15.5f)));
					isRateUsPopup=false;
				}
				if(hit.collider.transform.tag == "MoreApps")
				{
					// more games
					Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
				} 
				
			}
		}
	}
	
	void ResetPopUps()
	{
        iTween.MoveTo(settingsPopup, iTween.Hash("x", Utils.getX(-15.5f)));
        iTween.MoveTo(rateUs, iTween.Hash("x", Utils.getX(-15.5f)));

    }
}
