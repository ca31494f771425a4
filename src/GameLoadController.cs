/*
 * Loading scene: Start applies stored player preferences, builds the game state from them and
 * loads ad networks, then opens MainMenu after three seconds.
 */
using UnityEngine;
using System.Collections;

public class GameLoadController : MonoBehaviour {
	
	void Start () {
        StartCoroutine(LoadGame());
	}

    IEnumerator LoadGame()
    {
        PlayerPreferences.Instance.SetPlayerPrefernces();
        MainGame.Instance.InitializeGame_FromPlayerPrefernces();
        ManageAds();
        yield return new WaitForSeconds(3);
        Application.LoadLevel("MainMenu");
    }

    void ManageAds()
    {
        AdNetworkID_Android.LoadAdNetworks();
    }
}
