using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdsHandlerTests
{
	private const BindingFlags Hidden = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;

	private static readonly string[] Ids = { "key", "app", "zone", "vungle" };

	private readonly StringWriter log = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test. The
	/// destroyed objects stay listed until the next EndFrame, which the test's first LoadScene runs
	/// before it builds.
	/// </summary>
	public AdsHandlerTests()
	{
		Engine.objects.ForEach(gameObject => UnityEngine.Object.Destroy(gameObject));
		Engine.pending.Clear();
		Engine.frame = 0;
		Chartboost.cached.Clear();
		AppLovin.preloaded = false;
		AdColony.zones.Clear();
		Vungle.available = false;
		Screen.sleepTimeout = 0;
		typeof(AdsHandler).GetField("isGameStarted", Hidden).SetValue(null, true);
		AdsHandler.instance = null;
		typeof(DontDestroy).GetField("_instance", Hidden).SetValue(null, null);
		// Debug.Log writes to the console, so redirecting it here lets Lines read each logged line
		// with its simulated-time prefix.
		Console.SetOut(this.log);
	}

	[Fact]
	public void StartAsksEachNetworkWithTheInspectorIdsAndAllFiveAdsGetReady()
	{
		AdsHandler handler = Program.LoadScene(AdsHandlerTests.Ids);
		// Two frames: the first starts the scripts, and the second delivers the fills their
		// requests scheduled through Engine.Later.
		Engine.Run(0.2f);
		Assert.Equal(("key", "app", "vungle"), (AppLovin.sdkKey, AdColony.appId, Vungle.appId));
		Assert.Equal(5, this.Ready(handler).Count);
		Assert.Equal(-1, Screen.sleepTimeout);
	}

	[Fact]
	public void TheReadyListFollowsTheNetworksCallbacks()
	{
		AdsHandler handler = Program.LoadScene(AdsHandlerTests.Ids);
		Engine.Run(0.2f);
		// A repeated cache callback must leave exactly one CBVIDEO entry.
		Chartboost.didCacheRewardedVideo(CBLocation.Default);
		Assert.Single(this.Ready(handler), AdsTypes.CBVIDEO);
		Vungle.available = false;
		Vungle.onAdEndedEvent();
		handler.gameObject.SendMessage("onAppLovinEventReceived", "HIDDENINTER");
		handler.gameObject.SendMessage("onAppLovinEventReceived", "DISPLAYEDINTER");
		Assert.Equal(3, this.Ready(handler).Count);
		Chartboost.cached.Clear();
		Chartboost.didCloseInterstitial(CBLocation.Default);
		Engine.Run(0.1f);
		// Closing an interstitial requests a new one, which the stub caches on the next frame.
		Assert.Equal(new[] { "interstitial" }, Chartboost.cached);
		Chartboost.cached.Clear();
		Chartboost.didFailToLoadInterstitial(CBLocation.Default, default);
		Chartboost.didCloseRewardedVideo(CBLocation.Default);
		Engine.Run(0.1f);
		Assert.Equal(new[] { "interstitial", "rewarded video" }, Chartboost.cached);
		Assert.Contains(AdsTypes.VUNGLE, this.Ready(handler));
		Assert.Contains(AdsTypes.APPLOVIN, this.Ready(handler));
	}

	[Fact]
	public void TheStartUpInterstitialShowsOnceAboutASecondLater()
	{
		Program.LoadScene(AdsHandlerTests.Ids);
		// 1.5 s is 15 frames. The interstitial cached after them must not be shown, so the show at
		// 1.0 s stays the only one.
		Engine.Run(1.5f);
		Chartboost.cacheInterstitial(CBLocation.Default);
		Engine.Run(3f);
		Assert.Equal(new[] { "[1.0 s] Chartboost shows its interstitial" }, this.Lines());
	}

	[Fact]
	public void EachTickShowsAReadyAdAndALaterStartStartsNothing()
	{
		// Empty ids leave AdColony, AppLovin and Vungle unfilled, so only Chartboost can show
		// anything.
		AdsHandler handler = Program.LoadScene(new[] { string.Empty, string.Empty, string.Empty, string.Empty });
		Engine.Run(30f);
		handler.ShowAllVideoAdds();
		Engine.Run(100f);
		// Over 130 s, shows fall at 1, 60 and 120 s. A line from another network would not split
		// on the Chartboost text and would break the match.
		Assert.Equal(new[] { "[1.0 s]", "[60.0 s]", "[120.0 s]" }, this.Lines().Select(line => line.Split(" Chartboost shows its ")[0]));
	}

	[Fact]
	public void GetInstanceReturnsTheHandlerOfAdsHandlerObject()
	{
		Assert.Same(Program.LoadScene(AdsHandlerTests.Ids), AdsHandler.GetInstance());
	}

	[Fact]
	public void ADestroyedHandlerHearsNoMoreCallbacks()
	{
		AdsHandler handler = Program.LoadScene(AdsHandlerTests.Ids);
		UnityEngine.Object.Destroy(handler.gameObject);
		// One frame reaches EndFrame, which calls OnDisable on the handler's components.
		Engine.Run(0.1f);
		Assert.All(new Delegate[] { Chartboost.didCacheInterstitial, Chartboost.didCloseInterstitial, Chartboost.didFailToLoadInterstitial, Chartboost.didCacheRewardedVideo, Chartboost.didCloseRewardedVideo, Chartboost.didFailToLoadRewardedVideo, Vungle.onCachedAdAvailableEvent, Vungle.onAdEndedEvent }, Assert.Null);
	}

	[Fact]
	public void TheFirstObjectOutlivesASceneLoadAndALaterCopyIsDestroyed()
	{
		AdsHandler first = Program.LoadScene(AdsHandlerTests.Ids);
		Program.LoadScene(AdsHandlerTests.Ids);
		Assert.Same(first.gameObject, Assert.Single(Engine.objects));
	}

	[Fact]
	public void PlayAVideoShowsTheAdColonyVideoWhenTheZoneHasOne()
	{
		AdsHandler handler = Program.LoadScene(AdsHandlerTests.Ids);
		MethodInfo playAVideo = typeof(AdsHandler).GetMethod("PlayAVideo", Hidden);
		// At 0.1 s the zone fill is still pending on frame 1, so nothing plays; by 0.2 s the zone
		// is filled.
		Engine.Run(0.1f);
		playAVideo.Invoke(handler, null);
		Engine.Run(0.1f);
		playAVideo.Invoke(handler, null);
		Assert.Equal(new[] { "[0.1 s] Video Not Available", "[0.2 s] AdColony shows the video of zone zone" }, this.Lines());
	}

	private List<AdsTypes> Ready(AdsHandler handler)
	{
		return (List<AdsTypes>)typeof(AdsHandler).GetField("listOfAds", Hidden).GetValue(handler);
	}

	private string[] Lines()
	{
		return this.log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}
}
