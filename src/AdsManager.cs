/*
 * Keeps one ad controller alive across scene loads and exposes it through Instance. The first
 * instance loads and shows an AdMob top banner, preloads an AdMob interstitial and turns on
 * Chartboost caching. Callers then show ads by network, or call showInterstitialAdsInCounter to
 * rotate through AdMob, Unity Ads and Chartboost.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using ChartboostSDK;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
	public static AdsManager adsInitializer;
	public static AdsManager Instance
	{
		get{ return adsInitializer;}
	}
  
	public bool unityTestMode;
	public string unityId = "YOUR_UNITY_GAME_ID";
	public string adUnitIdBanner = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public string adUnitIdInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	public BannerView bannerView;
	public InterstitialAd interstitial;

	private int currentAdCounter;
	
	// Awake will be called before the Start()
	void Awake ()
	{
		
		// The first instance claims the static slot and starts the ads once; a later copy destroys
		// its own GameObject.
		if (adsInitializer == null) 
		{
			adsInitializer = this;
			MyStart ();
		} 
		else if(adsInitializer != this) 
		{
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}
	
	void MyStart()
	{
		RequestBanner ();
		Chartboost.setAutoCacheAds(true);
		Chartboost.setMediation(CBMediation.AdMob, "1.0");
	}
	
	private void RequestBanner()
	{
		this.bannerView = new BannerView(adUnitIdBanner, AdSize.SmartBanner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build();
		this.bannerView.LoadAd(request);
		showAdmobBannerView ();
		requestAdmobInterstitial ();		
	}
	
	private void requestAdmobInterstitial() 
	{
		this.interstitial = new InterstitialAd(adUnitIdInterstitial);
		AdRequest request = new AdRequest.Builder().Build();
		this.interstitial.LoadAd(request);
	}

	public void showAdmobInter()
	{
		// When nothing is loaded no ad is shown, but a new interstitial is requested either way.
		if (this.interstitial.IsLoaded()) 
		{
			this.interstitial.Show();
		}
		requestAdmobInterstitial ();
	}

	public void showAdmobBannerView()
	{
		this.bannerView.Show ();
	}

	public void showChartBoostInterstitial()
	{
		Chartboost.showInterstitial (CBLocation.Default);
	}

	public void showUnityAds()
	{
    if (Advertisement.IsReady())
    {
      Advertisement.Show();
    }
	}
	public void showInterstitialAdsInCounter()
	{
		currentAdCounter++;

		// Each call shows one network: calls 1, 2 and 3 show AdMob, Unity Ads and Chartboost, and
		// case 3 resets the counter so call 4 shows AdMob again.
		switch (currentAdCounter) 
		{
		case 1:
			showAdmobInter ();
			break;
		case 2:
			showUnityAds ();
			break;
		case 3:
			currentAdCounter = 0;
			showChartBoostInterstitial ();
			break;
		}

	}
}
