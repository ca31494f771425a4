using UnityEngine;

/// <summary>
/// Lazy singleton that writes the first-run defaults to PlayerPrefs, so that
/// MainGame.InitializeGame_FromPlayerPrefernces reads them instead of 0. A later run keeps what
/// was saved.
/// </summary>
public class PlayerPreferences {

	private static PlayerPreferences _instance;

	public static PlayerPreferences Instance
	{
		get{
			if(_instance==null){
				_instance = new PlayerPreferences();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Saves the values MainGame starts with, under the keys in Constants, when no levels count was
	/// ever saved. Coins go in as a float, as MainGame reads them.
	/// </summary>
	public void SetPlayerPrefernces(){
		if(PlayerPrefs.HasKey(Constants.PLAYER_PREF_LEVELS_UNLOCKED)){
			return;
		}
		MainGame mainGame = MainGame.Instance;
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, mainGame.Game.levelsUnlocked);
		PlayerPrefs.SetFloat(Constants.PLAYER_PREF_COINS, mainGame.Player.coins);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_AIRSTRIKE_COUNT, mainGame.Player.storeItems[ItemType.Airstrike].count);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_HELTH_KIT_COUNT, mainGame.Player.storeItems[ItemType.HealthKit].count);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_MUSIC, mainGame.Game.isMusic?1:0);
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_SOUND, mainGame.Game.isSound?1:0);
		PlayerPrefs.Save();
	}
}
