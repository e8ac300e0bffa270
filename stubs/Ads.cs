// Stand-in for the ad networks, which are not rebuilt: Unity Ads (UnityEngine.Advertisements), Heyzap, AppLovin
// and the publisher's AdMob manager ADManager. No ad is shown; an ad is ready only when the host or a test makes one so.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// The video that is ready and how its viewer ends it; null while none is.
		public static ShowResult? ready;

		/// <summary>
		/// IsReady ignores the placement id here; Unity Ads answers for the placement it is given.
		/// </summary>
		public static bool IsReady(string placementId = null)
		{
			return ready != null;
		}
		public static void Show(string placementId = null, ShowOptions options = null)
		{
			ShowResult result = ready ?? ShowResult.Failed;
			ready = null;
			options?.resultCallback?.Invoke(result);
		}
	}
}

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public static bool available;

		public static void Fetch()
		{
		}
		public static bool IsAvailable()
		{
			return available;
		}
		public static void Show()
		{
			available = false;
		}
	}
}

public static class AppLovin
{
	public static bool ready;

	public static bool IsIncentInterstitialReady()
	{
		return ready;
	}
	public static void ShowRewardedInterstitial()
	{
		ready = false;
	}
}

public static class ADManager
{
	public static bool bannerShown;
	public static bool showInterstitial;

	public static void ShowBanner(int position)
	{
		bannerShown = true;
	}
	public static void HideBanner()
	{
		bannerShown = false;
	}
	public static void Cleared()
	{
	}
	public static void Failed()
	{
	}
	public static void Paused()
	{
	}
}
