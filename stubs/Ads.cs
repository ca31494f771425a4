// Stand-ins for the ad SDKs (AdMob, Chartboost, LeadBolt): no ads are served here; each call is printed.
using UnityEngine;

public static class AdMob
{
	public static void LoadAdMob() { Engine.Print("ad AdMob.LoadAdMob"); }
	public static void StopAdMob() { Engine.Print("ad AdMob.StopAdMob"); }
	public static void ShowInterstitial() { Engine.Print("ad AdMob.ShowInterstitial"); }
}

public static class LeadBoltWrapper
{
	public static void LoadInterstitial() { Engine.Print("ad LeadBolt.LoadInterstitial"); }
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public static readonly CBLocation Default = new CBLocation("Default");
		public override string ToString() { return name; }
	}

	public static class CBExternal
	{
		/// <summary>
		/// Only prints, where the Chartboost SDK would fetch an interstitial.
		/// </summary>
		public static void cacheInterstitial(CBLocation location) { Engine.Print("ad Chartboost.cacheInterstitial " + location); }
		public static void showInterstitial(CBLocation location) { Engine.Print("ad Chartboost.showInterstitial " + location); }
	}
}
