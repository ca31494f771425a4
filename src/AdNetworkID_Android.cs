using UnityEngine;

/// <summary>
/// Store ids and ad start-up for the Android build.
/// </summary>
public class AdNetworkID_Android {

	public static string PACKAGE_NAME = Constants.GAME_PACKAGE_NAME;
	public static string MORE_APPS_URL = "market://search?q=" + PACKAGE_NAME;

	/// <summary>
	/// Called once at start-up, so interstitials are ready by the time the menu shows.
	/// </summary>
	public static void LoadAdNetworks(){
		AdMob.LoadAdMob();
		ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}
}
