/*
 * Requests ads from AdColony, AppLovin, Chartboost and Vungle at start and keeps listOfAds, the ad
 * types a network has reported ready. SDK callbacks add a type through onAdsCacheDone and remove
 * it through onAdsDisplayDone, and after an ad closes they request the next one. Start begins all
 * caching, then ShowAllVideoAdds schedules VideoAdds every 60 seconds and polls once a second for
 * a Chartboost interstitial to show. VideoAdds shows a random ready type, but only if its network
 * still reports it loaded. The static isGameStarted flag lets that scheduling happen only until
 * the first VideoAdds run.
 */
using ChartboostSDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum AdsTypes
{
	ADCOLONY,
	APPLOVIN,
	CBINTERSTITIAL,
	CBVIDEO,
	VUNGLE
}

public class AdsHandler : MonoBehaviour
{
	/// <summary>
	/// True between a Chartboost interstitial cache callback and its failure or close; CBCache,
	/// ShowChartBoost, Show_CB_Interstitial and VideoAdds all read it.
	/// </summary>
	private bool isCBInterstialLoaded;

	private bool isCBVideoLoaded;

	private string App_Version_Colony = "version:1.0,store:google";

	public string AppLovin_SDK_Key;

	public string App_ID_Colony;

	public string Zone_ID_Colony;

	public string Vungle_Android_ID;

	public static AdsHandler instance;

	/// <summary>
	/// Holds no duplicates, because AdsCacheDone checks Contains before adding.
	/// </summary>
	private List<AdsTypes> listOfAds = new List<AdsTypes>();

	/// <summary>
	/// SDK callbacks report through these delegates, which are subscribed only between OnEnable and
	/// OnDisable.
	/// </summary>
	private Action<AdsTypes> onAdsCacheDone;

	private Action<AdsTypes> onAdsDisplayDone;

	/// <summary>
	/// Static, so it stays false for the rest of the process once VideoAdds has run, even for a new
	/// instance.
	/// </summary>
	private static bool isGameStarted = true;

	/// <summary>
	/// Looks the component up by object name only while instance is null; instance is assigned
	/// nowhere else here.
	/// </summary>
	public static AdsHandler GetInstance()
	{
		if (instance == null)
		{
			instance = GameObject.Find("AdsHandlerObject").GetComponent<AdsHandler>();
		}
		return instance;
	}

	/// <summary>
	/// Every subscription here has a matching removal in OnDisable, so a disabled or destroyed
	/// handler is dropped from the static SDK events.
	/// </summary>
	private void OnEnable()
	{
		Chartboost.didFailToLoadInterstitial += this.didFailToLoadInterstitial;
		Chartboost.didCloseInterstitial += this.didCloseInterstitial;
		Chartboost.didCacheInterstitial += this.didCacheInterstitial;
		Chartboost.didFailToLoadRewardedVideo += this.didFailToLoadRewardedVideo;
		Chartboost.didCloseRewardedVideo += this.didCloseRewardedVideo;
		Chartboost.didCacheRewardedVideo += this.didCacheRewardedVideo;
		this.onAdsCacheDone += this.AdsCacheDone;
		this.onAdsDisplayDone += this.AdsDisplayDone;
		Vungle.onCachedAdAvailableEvent += this.onCachedAdAvailableEvent;
		Vungle.onAdEndedEvent += this.onAdEndedEvent;
	}

	private void OnDisable()
	{
		Chartboost.didFailToLoadInterstitial -= this.didFailToLoadInterstitial;
		Chartboost.didCloseInterstitial -= this.didCloseInterstitial;
		Chartboost.didCacheInterstitial -= this.didCacheInterstitial;
		Chartboost.didFailToLoadRewardedVideo -= this.didFailToLoadRewardedVideo;
		Chartboost.didCloseRewardedVideo -= this.didCloseRewardedVideo;
		Chartboost.didCacheRewardedVideo -= this.didCacheRewardedVideo;
		this.onAdsCacheDone -= this.AdsCacheDone;
		this.onAdsDisplayDone -= this.AdsDisplayDone;
		Vungle.onCachedAdAvailableEvent -= this.onCachedAdAvailableEvent;
		Vungle.onAdEndedEvent -= this.onAdEndedEvent;
	}

	/// <summary>
	/// At ShowAllVideoAdds the list is usually still empty; VideoAdds then skips that tick and
	/// shows ads on later ticks as cache callbacks arrive.
	/// </summary>
	private void Start()
	{
		this.CBCache();
		this.ApplovinCache();
		this.Initialize();
		this.VungleCache();
		this.ShowAllVideoAdds();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	private void AdsCacheDone(AdsTypes myAdsTypes)
	{
		if (!this.listOfAds.Contains(myAdsTypes))
		{
			this.listOfAds.Add(myAdsTypes);
		}
	}

	private void AdsDisplayDone(AdsTypes myAdsTypes)
	{
		if (this.listOfAds.Contains(myAdsTypes))
		{
			this.listOfAds.Remove(myAdsTypes);
		}
	}

	/// <summary>
	/// Called again from onAdEndedEvent so a new Vungle ad is loaded after one ends.
	/// </summary>
	private void VungleCache()
	{
		if (!Vungle.isAdvertAvailable())
		{
			Vungle.init(this.Vungle_Android_ID, string.Empty, string.Empty);
		}
	}

	private void onCachedAdAvailableEvent()
	{
		this.onAdsCacheDone(AdsTypes.VUNGLE);
	}

	private void onAdEndedEvent()
	{
		this.onAdsDisplayDone(AdsTypes.VUNGLE);
		this.VungleCache();
	}

	private void ApplovinCache()
	{
		AppLovin.SetSdkKey(this.AppLovin_SDK_Key);
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
		AppLovin.HasPreloadedInterstitial();
		AppLovin.SetUnityAdListener(base.gameObject.name);
	}

	/// <summary>
	/// Substring checks run in this order; a LOADEDINTER event adds APPLOVIN, and HIDDENINTER
	/// removes it and preloads the next interstitial.
	/// </summary>
	private void onAppLovinEventReceived(string ev)
	{
		if (ev.Contains("DISPLAYEDINTER"))
		{
		}
		else if (ev.Contains("HIDDENINTER"))
		{
			this.onAdsDisplayDone(AdsTypes.APPLOVIN);
			AppLovin.PreloadInterstitial();
		}
		else if (ev.Contains("LOADEDINTER"))
		{
			this.onAdsCacheDone(AdsTypes.APPLOVIN);
		}
	}

	/// <summary>
	/// Requests only the Chartboost types whose flags are false, so a ready ad is not requested
	/// again.
	/// </summary>
	private void CBCache()
	{
		if (!this.isCBInterstialLoaded)
		{
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
		if (!this.isCBVideoLoaded)
		{
			Chartboost.cacheRewardedVideo(CBLocation.Default);
		}
	}

	private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		this.isCBInterstialLoaded = false;
	}

	/// <summary>
	/// The flag is cleared before CBCache; otherwise CBCache would see it still true and not
	/// request a new interstitial.
	/// </summary>
	private void didCloseInterstitial(CBLocation location)
	{
		this.isCBInterstialLoaded = false;
		this.onAdsDisplayDone(AdsTypes.CBINTERSTITIAL);
		this.CBCache();
	}

	private void didCacheInterstitial(CBLocation location)
	{
		this.onAdsCacheDone(AdsTypes.CBINTERSTITIAL);
		this.isCBInterstialLoaded = true;
	}

	private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		this.isCBVideoLoaded = false;
	}

	private void didCloseRewardedVideo(CBLocation location)
	{
		this.isCBVideoLoaded = false;
		this.onAdsDisplayDone(AdsTypes.CBVIDEO);
		this.CBCache();
	}

	private void didCacheRewardedVideo(CBLocation location)
	{
		this.onAdsCacheDone(AdsTypes.CBVIDEO);
		this.isCBVideoLoaded = true;
	}

	/// <summary>
	/// Run once a second by ShowChartBoost; it cancels its own repeat after showing, so one
	/// interstitial is shown per poll.
	/// </summary>
	private void Show_CB_Interstitial()
	{
		if (this.isCBInterstialLoaded)
		{
			Chartboost.showInterstitial(CBLocation.Default);
			base.CancelInvoke("Show_CB_Interstitial");
		}
	}

	private void Show_CB_Video()
	{
		if (this.isCBVideoLoaded)
		{
			Chartboost.showRewardedVideo(CBLocation.Default);
		}
	}

	private void Show_AppLovin()
	{
		if (AppLovin.HasPreloadedInterstitial())
		{
			AppLovin.ShowInterstitial();
		}
	}

	/// <summary>
	/// Both callbacks are assigned before Configure is called.
	/// </summary>
	private void Initialize()
	{
		AdColony.OnVideoFinished = this.OnVideoFinished;
		AdColony.OnAdAvailabilityChange = this.AdColonyCache;
		AdColony.Configure(this.App_Version_Colony, this.App_ID_Colony, new string[]
		{
			this.Zone_ID_Colony
		});
	}

	private void PlayAVideo()
	{
		if (AdColony.IsVideoAvailable(this.Zone_ID_Colony))
		{
			AdColony.ShowVideoAd(this.Zone_ID_Colony);
		}
		else
		{
			Debug.Log("Video Not Available");
		}
	}

	/// <summary>
	/// A true isCache adds ADCOLONY and a false one removes it; a zone that does not match leaves
	/// the list unchanged.
	/// </summary>
	private void AdColonyCache(bool isCache, string zone)
	{
		// Substring match: any zone string that contains the configured zone id counts as a change
		// for it.
		if (isCache && zone.Contains(this.Zone_ID_Colony))
		{
			this.onAdsCacheDone(AdsTypes.ADCOLONY);
		}
		else if (zone.Contains(this.Zone_ID_Colony))
		{
			this.onAdsDisplayDone(AdsTypes.ADCOLONY);
		}
	}

	private void OnVideoFinished(bool ad_was_shown)
	{
		Debug.Log("On Video Finished");
	}

	/// <summary>
	/// CancelInvoke first, so calling this again restarts the 60-second cycle instead of adding a
	/// second one.
	/// </summary>
	public void ShowAllVideoAdds()
	{
		if (AdsHandler.isGameStarted)
		{
			base.CancelInvoke("VideoAdds");
			base.InvokeRepeating("VideoAdds", 0f, 60f);
			this.ShowChartBoost();
		}
	}

	/// <summary>
	/// If no interstitial is cached yet, Show_CB_Interstitial polls every second; otherwise any
	/// poll is stopped and it is shown now.
	/// </summary>
	private void ShowChartBoost()
	{
		if (!this.isCBInterstialLoaded)
		{
			base.InvokeRepeating("Show_CB_Interstitial", 0f, 1f);
		}
		else
		{
			base.CancelInvoke("Show_CB_Interstitial");
			this.Show_CB_Interstitial();
		}
	}

	/// <summary>
	/// Random.Range on ints excludes its upper bound, so with three ready types the index is 0, 1
	/// or 2. The chosen entry stays in the list; only display callbacks remove it.
	/// </summary>
	public void VideoAdds()
	{
		AdsHandler.isGameStarted = false;
		if (this.listOfAds.Count > 0)
		{
			switch (this.listOfAds[UnityEngine.Random.Range(0, this.listOfAds.Count)])
			{
			case AdsTypes.ADCOLONY:
				if (AdColony.IsVideoAvailable(this.Zone_ID_Colony))
				{
					AdColony.ShowVideoAd(this.Zone_ID_Colony);
				}
				break;
			case AdsTypes.APPLOVIN:
				if (AppLovin.HasPreloadedInterstitial())
				{
					AppLovin.ShowInterstitial();
				}
				break;
			case AdsTypes.CBINTERSTITIAL:
				if (this.isCBInterstialLoaded)
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				break;
			case AdsTypes.CBVIDEO:
				if (this.isCBVideoLoaded)
				{
					Chartboost.showRewardedVideo(CBLocation.Default);
				}
				break;
			case AdsTypes.VUNGLE:
				if (Vungle.isAdvertAvailable())
				{
					Vungle.playAd(false, string.Empty, 6);
				}
				break;
			}
		}
	}
}
