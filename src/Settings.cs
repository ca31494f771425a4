/*
 * Toggles the music and sound settings when a ray from the HUD camera hits an object tagged
 * MusicButton or SoundButton. Each flag on MainGame.Instance.Game is flipped, stored in
 * PlayerPrefs as 1 or 0 and saved at once. ResetButtons then shows the on or the off object for
 * each setting. Start calls ResetButtons so the buttons match the flags from the first frame. Only
 * the music toggle notifies the EventBroadcaster.
 */
using UnityEngine;

public class Settings : MonoBehaviour 
{
	public Camera HudCamera;
	public GameObject sound_on_button;
	public GameObject sound_off_button;
	public GameObject music_on_button;
	public GameObject music_off_button;

    Ray ray;
    RaycastHit hit;

	// Use this for initialization
	void Start () 
	{
		ResetButtons();
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (Input.GetMouseButtonDown(0))
        {
            ray = HudCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.transform.tag == "MusicButton")
                {
                    MainGame.Instance.Game.isMusic = MainGame.Instance.Game.isMusic ? false : true;
                    PlayerPrefs.SetInt(Constants.PLAYER_PREF_MUSIC, MainGame.Instance.Game.isMusic ? 1 : 0);
                    PlayerPrefs.Save();
                    ResetButtons();
                    GameObject.Find("EventBroadcaster").GetComponent<EventBroadcaster>().SettingMusicButtonClicked();
                }
                if (hit.collider.transform.tag == "SoundButton")
                {
                    MainGame.Instance.Game.isSound = MainGame.Instance.Game.isSound ? false : true;
                    PlayerPrefs.SetInt(Constants.PLAYER_PREF_SOUND, MainGame.Instance.Game.isSound ? 1 : 0);
                    PlayerPrefs.Save();
                    ResetButtons();
                }
            }
        }
	}
	
	/******************************************************
	* RESERT SETTING OPTIONS
	* -----------------------------------------------------
	* HANDLES RESETTING SETTING OPTIONS
	*****************************************************/
	void ResetButtons()
	{
		// All four objects are hidden first, so that exactly one of each on/off pair is shown
		// afterwards.
		sound_on_button.SetActive(false);
		sound_off_button.SetActive(false);
		music_on_button.SetActive(false);
		music_off_button.SetActive(false);


		if(MainGame.Instance.Game.isSound)
		{
			sound_on_button.SetActive(true);
		}
		else
		{
			sound_off_button.SetActive(true); 
		}
		if(MainGame.Instance.Game.isMusic)
		{
			music_on_button.SetActive(true);
		}
		else
		{
			music_off_button.SetActive(true); 
		}
	}
}
