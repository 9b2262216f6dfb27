// Stand-in for the AppLovin Unity plug-in, an ad service: with an SDK key, a preload fills on the
// next frame; its events reach the listener's GameObject as onAppLovinEventReceived messages.
using UnityEngine;

public class AppLovin
{
	public static string sdkKey;

	public static bool preloaded;

	private static bool initialized;

	private static string listener;

	public static void SetSdkKey(string key)
	{
		AppLovin.sdkKey = key;
	}

	public static void InitializeSdk()
	{
		AppLovin.initialized = !string.IsNullOrEmpty(AppLovin.sdkKey);
	}

	public static void PreloadInterstitial()
	{
		if (AppLovin.initialized)
		{
			Engine.Later(() =>
			{
				AppLovin.preloaded = true;
				AppLovin.Send("LOADEDINTER");
			});
		}
	}

	public static bool HasPreloadedInterstitial()
	{
		return AppLovin.preloaded;
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		AppLovin.listener = gameObjectName;
	}

	public static void ShowInterstitial()
	{
		if (AppLovin.preloaded)
		{
			AppLovin.preloaded = false;
			Debug.Log("AppLovin shows its interstitial");
			Engine.Later(() =>
			{
				AppLovin.Send("DISPLAYEDINTER");
				AppLovin.Send("HIDDENINTER");
			});
		}
	}

	private static void Send(string ev)
	{
		GameObject.Find(AppLovin.listener)?.SendMessage("onAppLovinEventReceived", ev);
	}
}
