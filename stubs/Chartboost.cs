// Stand-in for the Chartboost Unity plug-in, an ad service: each cache request fills on the next
// frame, and a shown ad is logged and reported closed on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation
	{
		Default
	}

	public enum CBImpressionError
	{
	}

	public class Chartboost
	{
		public static Action<CBLocation> didCacheInterstitial;

		public static Action<CBLocation> didCloseInterstitial;

		public static Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		public static Action<CBLocation> didCacheRewardedVideo;

		public static Action<CBLocation> didCloseRewardedVideo;

		public static Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

		public static readonly HashSet<string> cached = new HashSet<string>();

		/// <summary>
		/// This stub's cache always succeeds on the next frame and never raises the didFailToLoad
		/// events, which the Chartboost plug-in raises when no ad loads.
		/// </summary>
		public static void cacheInterstitial(CBLocation location)
		{
			Engine.Later(() => Chartboost.Fill("interstitial", Chartboost.didCacheInterstitial, location));
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Engine.Later(() => Chartboost.Fill("rewarded video", Chartboost.didCacheRewardedVideo, location));
		}

		public static void showInterstitial(CBLocation location)
		{
			Chartboost.Show("interstitial", () => Chartboost.didCloseInterstitial?.Invoke(location));
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Chartboost.Show("rewarded video", () => Chartboost.didCloseRewardedVideo?.Invoke(location));
		}

		private static void Fill(string ad, Action<CBLocation> didCache, CBLocation location)
		{
			Chartboost.cached.Add(ad);
			didCache?.Invoke(location);
		}

		private static void Show(string ad, Action didClose)
		{
			if (Chartboost.cached.Remove(ad))
			{
				Debug.Log("Chartboost shows its " + ad);
				Engine.Later(didClose);
			}
		}
	}
}
