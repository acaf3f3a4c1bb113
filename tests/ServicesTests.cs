/*
 * Tests GameServices, Notifications, EscapeButtonHandler, AdManager and StoreManager against
 * GPSAndroid, NotificationsAndroid and GoogleIABManager, whose static collections and events
 * record what was sent. The constructor reloads the profile and empties the recorded scores and
 * achievements, since those collections outlive each test; Dispose destroys the objects Ads
 * creates. Reporting needs GPSAndroid.Init and SignIn first. Ad answers are delivered as a
 * SendMessage to the AdManager's object, and private static fields (ad zones, store product ids,
 * the purchase event) are read through reflection, which fails with a null reference if a field is
 * renamed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using EventExtensions;
using UnityEngine;
using Xunit;

// The services around the races: game services, reminders, the back button, ads and the store,
// answered by the outside code's stand-ins.
public class ServicesTests : IDisposable
{
	readonly List<GameObject> roots = new List<GameObject>();

	public ServicesTests()
	{
		Fixture.Init();
		PlayerData.Load();
		GPSAndroid.scores.Clear();
		GPSAndroid.achievements.Clear();
	}

	public void Dispose()
	{
		foreach (GameObject root in roots)
		{
			UnityEngine.Object.DestroyImmediate(root);
		}
	}

	[Fact]
	public void TimesGoToTheirTracksLeaderboardsAndAchievementsToTheirIdsWhenSignedIn()
	{
		GPSAndroid.Init();
		GPSAndroid.SignIn();
		var tracks = new[]
		{
			new TrackInfo(TrackInfo.Track.Monza), new TrackInfo(TrackInfo.Track.Canyon),
			new TrackInfo(TrackInfo.Track.Monza, true), new TrackInfo(TrackInfo.Track.Canyon, true),
			new TrackInfo(TrackInfo.Track.Country), new TrackInfo(TrackInfo.Track.Country, true),
		};

		for (int i = 0; i < tracks.Length; i++)
		{
			GameServices.ReportTimes(tracks[i], 60.5f, 130);

			// Times are posted in milliseconds: the 60.5 s lap as 60500 and the 130 s total as
			// 130000, under ids built from the track's upper-cased leaderboard name.
			Assert.Contains("LEADERBOARD_ID_BESTLAP_" + tracks[i].ToLeaderboardName().ToUpperInvariant() + " 60500", GPSAndroid.scores);
			Assert.Contains("LEADERBOARD_ID_TOTALTIME_" + tracks[i].ToLeaderboardName().ToUpperInvariant() + " 130000", GPSAndroid.scores);
			// Achievement numbers follow this array's order, 1 for Monza through 6 for the second
			// Country entry, and the 60.5 s lap earns each of them.
			Assert.Contains("ACHIEVEMENT_ID_TRACK_" + (i + 1) + "_LAP", GPSAndroid.achievements);
		}
		// Every AchievID value is reported, but only the all-colors achievement is checked.
		foreach (GameServices.AchievID achiev in Enum.GetValues(typeof(GameServices.AchievID)))
		{
			GameServices.ReportAchiev(achiev);
		}
		Assert.Contains("ACHIEVEMENT_ID_ALL_COLORS", GPSAndroid.achievements);
	}

	[Fact]
	public void SlowLapGetsNoLapAchievement()
	{
		GPSAndroid.Init();
		GPSAndroid.SignIn();

		// A 70.5 s lap is still posted, as 70500, yet earns no lap achievement where a 60.5 s lap
		// did.
		GameServices.ReportTimes(new TrackInfo(TrackInfo.Track.Canyon), 70.5f, 150);

		Assert.Contains("LEADERBOARD_ID_BESTLAP_CANYON 70500", GPSAndroid.scores);
		Assert.Empty(GPSAndroid.achievements);
	}

	[Fact]
	public void NothingIsReportedWhenSignedOut()
	{
		// No Init or SignIn here, so the reports below must be dropped.
		GPSAndroid.SignOut();

		GameServices.ReportTimes(new TrackInfo(TrackInfo.Track.Monza), 60, 130);

		Assert.Empty(GPSAndroid.scores);
		Assert.Empty(GPSAndroid.achievements);
	}

	[Fact]
	public void RemindersAreWeeklyOnFridayToSundayAtFiveMoreThanTwelveHoursAhead()
	{
		// An id left from an earlier scheduling must be removed: afterwards only ids 0 to 2
		// remain.
		NotificationsAndroid.scheduled[7] = "an earlier one";

		Notifications.Set();

		Assert.Equal(new[] { 0, 1, 2 }, NotificationsAndroid.scheduled.Keys);
		var days = new[] { DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };
		for (int id = 0; id < 3; id++)
		{
			string set = NotificationsAndroid.scheduled[id];
			// The first 16 characters hold the local date and time; the rest holds the repeat
			// interval.
			DateTime date = DateTime.ParseExact(set.Substring(0, 16), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
			Assert.Equal(days[id], date.DayOfWeek);
			Assert.Equal(17, date.Hour);
			Assert.Equal(0, date.Minute);
			// Each date must lie between 12 hours and a week plus 12 hours from now; 604800000 ms
			// is 7 × 24 × 3600 × 1000, one week.
			Assert.InRange((date - DateTime.Now).TotalHours, 12, 7 * 24 + 12);
			Assert.Contains(" every 604800000 ms", set);
		}
	}

	[Fact]
	public void EscapeGoesToTheTopmostRegisteredPane()
	{
		// The listener is created once for the whole run, so Init is only called while its static
		// flag is still false.
		if (!EscapeButtonListener.created)
		{
			EscapeButtonHandler.Init();
		}
		EscapeButtonHandler.Reset();
		Pane bottom = new Pane(), middle = new Pane(), top = new Pane();
		EscapeButtonHandler.Register(bottom);
		EscapeButtonHandler.Register(middle);
		EscapeButtonHandler.Register(top);
		// With top deregistered, middle is the latest pane still registered, so the single Escape
		// press must reach it alone.
		EscapeButtonHandler.Deregister(top);

		Host.PressKey(KeyCode.Escape);
		Host.Step();
		// Cleared again so the panes do not stay registered for later tests.
		EscapeButtonHandler.Reset();

		Assert.Equal(0, bottom.escapes);
		Assert.Equal(1, middle.escapes);
		Assert.Equal(0, top.escapes);
	}

	[Fact]
	public void SoundIsMutedWhileAnInterstitialShows()
	{
		AudioControl audio = Ads();
		string zone = AdZone("fsMenuZoneName");

		// The test expects code 4 to mute both sources and set the showing flag, and code 8 to
		// undo both.
		AdAnswers(zone, 4);
		Assert.True(audio.musicSource.mute && audio.soundSource.mute);
		Assert.True(AdManager.isShowingInterstitial);

		AdAnswers(zone, 8);
		Assert.False(audio.musicSource.mute || audio.soundSource.mute);
		Assert.False(AdManager.isShowingInterstitial);
	}

	[Fact]
	public void OnlyTheMenuInterstitialFailingIsRemembered()
	{
		Ads();
		AdManager.hasFailedCachingInterstitial = false;

		// The same code 2 leaves the flag alone for the race zone and sets it for the menu zone.
		AdAnswers(AdZone("fsRaceZoneName"), 2);
		Assert.False(AdManager.hasFailedCachingInterstitial);

		AdAnswers(AdZone("fsMenuZoneName"), 2);
		Assert.True(AdManager.hasFailedCachingInterstitial);
	}

	[Fact]
	public void PurchaseRefusedByBillingUnlocksNothing()
	{
		OpenStore();
		int refused = 0;
		Action<string> count = reason => refused++;
		GoogleIABManager.purchaseFailedEvent += count;

		// Under test, billing is expected to refuse the purchase and raise purchaseFailedEvent
		// exactly once.
		StoreManager.GetItem(0);
		// Removed at once so the counter does not hear purchases made by later tests.
		GoogleIABManager.purchaseFailedEvent -= count;

		Assert.Equal(1, refused);
		Assert.False(PlayerData.premiumVersion);
	}

	[Fact]
	public void PaidPurchaseOfTheStoresProductUnlocksPremium()
	{
		OpenStore();
		int unlocked = 0;
		EventDelegate count = () => unlocked++;
		PlayerData.PremiumUnlockedEvent += count;
		// The private success event is invoked directly in place of billing; it has subscribers
		// only once the store's Start has run. The product used is the first of the store's
		// private ids.
		var paid = (Action<GooglePurchase>)typeof(GoogleIABManager).GetField("purchaseSucceededEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		string product = ((string[])typeof(StoreManager).GetField("ids", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[0];

		// A purchase of another product must neither unlock premium nor raise the unlock event;
		// the final count of 1 checks the latter.
		paid(new GooglePurchase { productId = "another.product" });
		Assert.False(PlayerData.premiumVersion);
		paid(new GooglePurchase { productId = product });
		PlayerData.PremiumUnlockedEvent -= count;

		Assert.True(PlayerData.premiumVersion);
		Assert.Equal(1, unlocked);
	}

	class Pane : IEscapeBackable
	{
		public int escapes;

		public void EscapeButtonAction()
		{
			escapes++;
		}
	}

	// The ads and, as the first scene has it, the game's audio with its two sources.
	AudioControl Ads()
	{
		var go = new GameObject("AudioControl");
		roots.Add(go);
		AudioControl audio = go.AddComponent<AudioControl>();
		audio.musicSource = go.AddComponent<AudioSource>();
		audio.soundSource = go.AddComponent<AudioSource>();
		// AdManager is one instance kept across tests, so it is created only while none exists.
		if (AdManager.instance == null)
		{
			AdManager.Create();
		}
		return audio;
	}

	// The ads SDK's answer for the zone, sent as the SDK sends it.
	static void AdAnswers(string zone, int code)
	{
		// The message carries the zone name and the code joined by a vertical bar.
		AdManager.instance.gameObject.SendMessage("BurstlyCallback", zone + "|" + code);
	}

	static string AdZone(string field)
	{
		return (string)typeof(AdManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	// The store, started (its Start listens to billing and loads the products), and nothing paid.
	static void OpenStore()
	{
		StoreManager.Create();
		Host.Step();
		// Premium is cleared after the step so each purchase test starts from an unpaid profile.
		PlayerData.premiumVersion = false;
	}
}
