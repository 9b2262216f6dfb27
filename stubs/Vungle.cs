// Stand-in for the Vungle Unity plug-in, an ad service: with an Android app id, init fills an ad on
// the next frame; a played ad is logged and ends on the next frame.
using System;
using UnityEngine;

public class Vungle
{
	public static Action onCachedAdAvailableEvent;

	public static Action onAdEndedEvent;

	public static string appId;

	public static bool available;

	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
		Vungle.appId = androidAppId;
		if (!string.IsNullOrEmpty(androidAppId))
		{
			Engine.Later(() =>
			{
				Vungle.available = true;
				Vungle.onCachedAdAvailableEvent?.Invoke();
			});
		}
	}

	public static bool isAdvertAvailable()
	{
		return Vungle.available;
	}

	public static void playAd(bool incentivized, string user, int orientation)
	{
		if (Vungle.available)
		{
			Vungle.available = false;
			Debug.Log("Vungle shows its ad");
			Engine.Later(() => Vungle.onAdEndedEvent?.Invoke());
		}
	}
}
