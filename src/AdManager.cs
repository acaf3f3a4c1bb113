/*
 * Keeps one AdManager on a persistent object and drives the Burstly interstitial and banner
 * placements through static scene hooks. Create must run before any hook, since the hooks reach
 * the ad calls through instance. Init registers this GameObject for Burstly callbacks, creates two
 * interstitial placements and the banner, and sets adsEnabled; premium players get no placements,
 * and the hooks then skip their ad calls. The hooks toggle canShowInterstitial and request caching
 * or showing, and BurstlyCallback closes the loop: a cached menu ad is shown if still wanted on
 * the Main scene, and closing a race ad restarts the race.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// AdManager.cs
/// Controls the Burstly ad library.
/// </summary>
public class AdManager : MonoBehaviour
{
	// Burstly Ad Ids
	private const string appId = "YOUR_BURSTLY_APP_ID";
	
	private const string bannerZoneId = "YOUR_BANNER_ZONE_ID";
	private const string bannerZoneName = "Racer_1.5_And_banner";

	private const string fsMenuZoneId = "YOUR_MENU_INTERSTITIAL_ZONE_ID";
	private const string fsMenuZoneName = "Racer_1.5_And_full_screen_entry";

	private const string fsRaceZoneId = "YOUR_RACE_INTERSTITIAL_ZONE_ID";
	private const string fsRaceZoneName = "Racer_1.5_And_full_screen_post_race";
	

    /*******************************************
    * FUNCTIONS - Control                      *
    *******************************************/
    public static AdManager instance;
    /// <summary>
    /// Set on the first EnteredLoader so the extra delayed cacheAd request happens once per app
    /// run, since statics outlive scenes.
    /// </summary>
    private static bool hasDoubleCalledInterstitial = false;
	/// <summary>
	/// Gate for auto-showing the menu ad when it finishes caching; true from entering the menu or
	/// leaving the shop until the shop, a race or the loader begins.
	/// </summary>
	private static bool canShowInterstitial = false;
	
	/// <summary>
	/// Set when a failed result names the menu zone, and never cleared in this class.
	/// </summary>
	public static bool hasFailedCachingInterstitial = false;
	/// <summary>
	/// True from the ad-shown result until the ad-closed result, for any zone.
	/// </summary>
	public static bool isShowingInterstitial = false;
	
	private static GameObject loader;
	
	private float savedTimescale;
	private static Dictionary<string, int> zoneStates;
	
	/// <summary>
	/// Cleared for premium players at Init or when PremiumUnlockedEvent fires; the public hooks
	/// check it before any ad call.
	/// </summary>
	private static bool adsEnabled = true;
	
	public static void EnteredLoader(GameObject loaderObject)
	{
		canShowInterstitial = false;
		loader = loaderObject;
		if (adsEnabled)
		{
			instance.CacheInterstitial(fsMenuZoneName);
			if (!hasDoubleCalledInterstitial)
			{
				hasDoubleCalledInterstitial = true;
				// Requests the menu ad once more after a 0.1 delay, without the isAdCached check
				// that CacheInterstitial does.
				instance.Invoke(instance.CacheMenuInterstitialAgain, 0.1f);
			}
		}
	}
	
	public static void EnteredMenu(bool showInterstitial = true)
	{
		if (adsEnabled)
		{
			canShowInterstitial = true;
			
			if (showInterstitial)
			{
				// Shows at once if already cached; otherwise the cached result in BurstlyCallback
				// can show it, because canShowInterstitial is now true.
				instance.CacheInterstitial(fsMenuZoneName, true);
			}
			
			instance.ShowBanner();
		}
	}
	
	public static void EnteredShop()
	{
		if (adsEnabled)
		{
			canShowInterstitial = false;
			instance.RemoveBanner();
		}
	}
	
	public static void LeftShop()
	{
		if (adsEnabled)
		{
			instance.ShowBanner();
			canShowInterstitial = true;
			// Only shows if the menu ad is already cached; nothing new is requested here.
			instance.ShowCachedInterstitial(fsMenuZoneName);
		}
	}
	
	// Should be the call when leaving the menu for the game
	public static void GameWillStart()
	{
		if (adsEnabled)
		{
			instance.RemoveBanner();
			canShowInterstitial = false;
			
			// Since it probably didn't have time to cache when entering the menu
			instance.CacheInterstitial(fsRaceZoneName);
		}
	}

	public static void GameStarted()
	{
		if (adsEnabled)
		{
			instance.CacheInterstitial(fsRaceZoneName);
			instance.CacheInterstitial(fsMenuZoneName);	// Used to cache the menu one in the game controller like this
		}
	}

	public static void GameWillRestart()
	{
		if (adsEnabled)
		{
			// Shown only if cached; its closed result then triggers RestartGame in
			// BurstlyCallback.
			instance.ShowCachedInterstitial(fsRaceZoneName);
		}
	}
	
	public static bool IsRaceInterstitialCached()
	{
		if (adsEnabled)
		{
			return BurstlyAds.isAdCached(fsRaceZoneName);
		}
		else
		{
			return false;
		}
	}
	
	public static bool IsMenuInterstitialCached()
	{
		if (adsEnabled)
		{
			return BurstlyAds.isAdCached(fsMenuZoneName);
		}
		else
		{
			return false;
		}
	}

    // Create the Ad Manager Instance
    public static void Create()
    {
        instance = CreationHelper.SpawnScriptInstance<AdManager>(PersistentAnchor.Get());
        instance.Init();
    }

    // Perform necessary initializations for Burstly lib
    public void Init()
    {
        // Set the name of the callback GameObject
        BurstlyAds.setCallbackGameObjectName(gameObject.name);
        BurstlyCurrency.setCallbackGameObjectName(gameObject.name);
		
		if (!PlayerData.premiumVersion)
		{
	        BurstlyAds.createInterstitialPlacement(fsMenuZoneName, AdManager.appId, fsMenuZoneId);
	        BurstlyAds.createInterstitialPlacement(fsRaceZoneName, AdManager.appId, fsRaceZoneId);
			
			// Initialize the banner
			InitBanner();
	        // Runs InitBanner a second time after a 0.1 delay, recreating and showing the banner
	        // placement again.
	        this.Invoke(InitBanner, 0.1f);
			
			// Start caching the game interstitial
			CacheInterstitial(fsRaceZoneName);

			adsEnabled = true;
			PlayerData.PremiumUnlockedEvent += AdsDisabled;
		}
		else
		{
			adsEnabled = false;
		}
    }
	
	private void OnDestroy()
	{
		PlayerData.PremiumUnlockedEvent -= AdsDisabled;
	}
	
	private void AdsDisabled()
	{
		RemoveBanner();
		adsEnabled = false;
	}

	/*******************************************
    * FUNCTIONS - Ad Display                   *
    *******************************************/
    private bool IsMenuScene()
	{
		return Application.loadedLevelName == "Main";
	}

    private void CacheInterstitial(string zoneName, bool showIfCached = false)
    {
        // Requests caching only when the ad is not cached; showIfCached decides whether an already
        // cached ad is shown instead.
        if (!BurstlyAds.isAdCached(zoneName))
        {
            BurstlyAds.cacheAd(zoneName);
        }
		else if (showIfCached)
		{
			ShowCachedInterstitial(zoneName);
		}
    }
	
	private void CacheMenuInterstitialAgain()
	{
		BurstlyAds.cacheAd(fsMenuZoneName);
	}

    private void ShowCachedInterstitial(string zoneName)
    {
        if (BurstlyAds.isAdCached(zoneName))
        {
			// Only menu ads report analytics and remove the loading screen; race ads are just
			// shown.
			if (zoneName == fsMenuZoneName)
			{
				AnalyticsManager.ReportEvent("Fullscreen Ad Shown");
				
				if (loader)
				{
					Destroy(loader);
				}
			}
            BurstlyAds.showAd(zoneName);
        }
    }

    // Initialize the ad banner
    private void InitBanner()
    {
        // The placement rectangle starts at 0,0 and spans the full screen size.
        BurstlyAds.createBannerPlacement(bannerZoneName, AdManager.appId, bannerZoneId, 0, 0, Screen.width, Screen.height); 
        BurstlyAds.showAd(bannerZoneName);
    }

    // Shows the banner
    private void ShowBanner()
    {
        BurstlyAds.addBannerToView(bannerZoneName);
    }

    // Remove the banner
    private void RemoveBanner()
    {
        BurstlyAds.removeBannerFromView(bannerZoneName);
    }
	
	private void InitGameServicesAfterDelay()
	{
		GameServices.Init();
	}

    /*******************************************
    * FUNCTIONS - Ad Delegates                 *
    *******************************************/
    private void BurstlyCallback(string message)
    {
        string[] parts = message.Split('|');
        int num = Convert.ToInt32(parts[1]);

        // The message is expected as zone name, '|', then a decimal result code; the code is
        // re-formatted as hex so flag values match the cases, e.g. 64 gives "40" (cached) and 16
        // gives "10".
        switch (num.ToString("X"))
        {
		case "1":	// BurstlyResultSucceeded
			break;
		case "2":	// BurstlyResultFailed - Ad is not cached
			if (parts[0] == fsMenuZoneName)
			{
				hasFailedCachingInterstitial = true;
			}
			break;
		case "4":	// BurstlyResultAdShown
			AudioControl.instance.Mute();
			isShowingInterstitial = true;
			break;
		case "8":	// BurstlyResultAdClosed (ad closed normally)
			AudioControl.instance.Unmute();
			isShowingInterstitial = false;
			// Restarts only for the race zone outside the Main scene, and only if a GameController
			// exists.
			if (!IsMenuScene() && parts[0] == fsRaceZoneName)
			{
				if (GameController.instance)
				{
					GameController.instance.RestartGame();
				}
			}
			break;
		case "10":	// BurstlyResultUpdateButtonColor - WWW request succeeded
			break;
		case "20":	// BurstlyResultPrompt - ad is about to load
			break;
		case "40":	// BurstlyResultAdCached
			// Auto-show needs ads on, the Main scene, canShowInterstitial set and the menu zone;
			// caching results for other zones are ignored.
			if (adsEnabled && IsMenuScene() && canShowInterstitial && parts[0] == fsMenuZoneName)
			{
				ShowCachedInterstitial(fsMenuZoneName);
			}
			break;
		case "80":	// BurstlyResultError - general error of any sort
			break;
        }
    }
}
