// Stand-in for the Burstly ads SDK: banner and interstitial placements; interstitials cache (when online) and show, answering "zone|code" by SendMessage("BurstlyCallback") to the named callback object.
using UnityEngine;
using System.Collections.Generic;

public static class BurstlyAds
{
	// Result codes, decimal values of the SDK's hex flags
	private const int resultFailed = 2;
	private const int resultAdShown = 4;
	private const int resultAdClosed = 8;
	private const int resultAdCached = 64;

	// Real seconds until the SDK answers
	private const float cacheTime = 0.5f;
	private const float interstitialShowTime = 1f;

	private static string callbackGameObjectName;

	private static readonly HashSet<string> interstitialZones = new HashSet<string>();
	private static readonly HashSet<string> bannerZones = new HashSet<string>();
	private static readonly HashSet<string> cachedZones = new HashSet<string>();
	private static readonly HashSet<string> pendingZones = new HashSet<string>();
	private static readonly HashSet<string> shownBanners = new HashSet<string>();
	private static readonly HashSet<string> bannersInView = new HashSet<string>();

	public static void setCallbackGameObjectName(string name)
	{
		callbackGameObjectName = name;
	}

	public static void createInterstitialPlacement(string zone, string appId, string zoneId)
	{
		interstitialZones.Add(zone);
	}

	public static void createBannerPlacement(string zone, string appId, string zoneId, float x, float y, float width, float height)
	{
		bannerZones.Add(zone);
	}

	public static bool isAdCached(string zone)
	{
		return cachedZones.Contains(zone);
	}

	// Answers later: cached when the placement exists and the device is online, else failed; a
	// request while one for the zone is on its way gets that one's answer
	public static void cacheAd(string zone)
	{
		if (!pendingZones.Add(zone))
			return;
		BurstlyAdsTimer.After(cacheTime, delegate
		{
			pendingZones.Remove(zone);
			if (interstitialZones.Contains(zone) && Application.internetReachability != NetworkReachability.NotReachable)
			{
				cachedZones.Add(zone);
				Debug.Log("[Ads] interstitial cached: " + zone);
				Answer(zone, resultAdCached);
			}
			else
			{
				Debug.Log("[Ads] interstitial not cached: " + zone);
				Answer(zone, resultFailed);
			}
		});
	}

	// A banner is shown at once; a cached interstitial is used up, shown, and closed a moment later
	public static void showAd(string zone)
	{
		if (bannerZones.Contains(zone))
		{
			if (shownBanners.Add(zone))
				Debug.Log("[Ads] banner shown");
			return;
		}

		if (!cachedZones.Remove(zone))
		{
			Answer(zone, resultFailed);
			return;
		}

		Debug.Log("[Ads] interstitial shown: " + zone);
		Answer(zone, resultAdShown);

		BurstlyAdsTimer.After(interstitialShowTime, delegate
		{
			Debug.Log("[Ads] interstitial closed: " + zone);
			Answer(zone, resultAdClosed);
		});
	}

	public static void addBannerToView(string zone)
	{
		if (bannersInView.Add(zone))
			Debug.Log("[Ads] banner added");
	}

	public static void removeBannerFromView(string zone)
	{
		if (bannersInView.Remove(zone))
			Debug.Log("[Ads] banner removed");
	}

	private static void Answer(string zone, int code)
	{
		if (callbackGameObjectName == null)
			return;

		GameObject callbackObject = GameObject.Find(callbackGameObjectName);
		if (callbackObject)
			callbackObject.SendMessage("BurstlyCallback", zone + "|" + code);
	}
}
