// Stand-ins for the ad services: Unity Ads, Chartboost and the AdMob demo script. No ads are
// fetched; each shown ad is counted and printed.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		public static int shown;

		public static void Initialize(string gameId, bool testMode) => initialized = true;
		public static bool IsReady() => initialized;

		public static void Show()
		{
			shown++;
			Debug.Log("[Unity Ads] video shown");
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation MainMenu = new CBLocation("Main Menu"), Pause = new CBLocation("Pause");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
		public static readonly List<CBLocation> shown = new List<CBLocation>();

		public static void cacheInterstitial(CBLocation location) => cached.Add(location);
		public static bool hasInterstitial(CBLocation location) => cached.Contains(location);
		public static bool isInitialized() => true;

		// A cached interstitial is shown once.
		public static void showInterstitial(CBLocation location)
		{
			if (!cached.Remove(location)) return;
			shown.Add(location);
			Debug.Log("[Chartboost] interstitial shown at " + location);
		}
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public static int shown;

	public void ShowInterstitial()
	{
		shown++;
		print("[AdMob] interstitial shown");
	}
}
