// Stand-ins for the three ad SDKs (AdMob, Unity Ads, Chartboost): no network; each show writes one
// log line naming its network.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top }

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) { }
		public void Show() { Debug.Log("AdMob banner shown"); }
	}

	public class InterstitialAd
	{
		bool loaded;
		public InterstitialAd(string adUnitId) { }
		/// <summary>
		/// Marks the ad loaded at once, unlike the AdMob SDK, which loads it over the network and
		/// reports it later.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show() { Debug.Log("AdMob interstitial shown"); }
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() { return true; }
		public static void Show() { Debug.Log("Unity Ads ad shown"); }
	}
}

namespace ChartboostSDK
{
	public class CBMediation
	{
		public static readonly CBMediation AdMob = new CBMediation();
	}

	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static void setAutoCacheAds(bool autoCacheAds) { }
		public static void setMediation(CBMediation mediation, string version) { }
		public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost interstitial shown"); }
	}
}
