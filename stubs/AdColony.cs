// Stand-in for the AdColony Unity plug-in, an ad service: with an app id, each configured zone
// fills on the next frame; a shown video ends on the next frame and its zone fills again.
using System.Collections.Generic;
using UnityEngine;

public class AdColony
{
	public delegate void VideoFinishedDelegate(bool ad_was_shown);

	public delegate void AdAvailabilityChangeDelegate(bool available, string zone);

	public static VideoFinishedDelegate OnVideoFinished;

	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	public static string appId;

	public static readonly HashSet<string> zones = new HashSet<string>();

	public static void Configure(string version, string appId, string[] zoneIds)
	{
		AdColony.appId = appId;
		if (!string.IsNullOrEmpty(appId))
		{
			foreach (string zone in zoneIds)
			{
				AdColony.Fill(zone);
			}
		}
	}

	public static bool IsVideoAvailable(string zone)
	{
		return AdColony.zones.Contains(zone);
	}

	public static void ShowVideoAd(string zone)
	{
		if (AdColony.zones.Remove(zone))
		{
			Debug.Log("AdColony shows the video of zone " + zone);
			Engine.Later(() => AdColony.OnVideoFinished?.Invoke(true));
			AdColony.Fill(zone);
		}
	}

	private static void Fill(string zone)
	{
		Engine.Later(() =>
		{
			AdColony.zones.Add(zone);
			AdColony.OnAdAvailabilityChange?.Invoke(true, zone);
		});
	}
}
