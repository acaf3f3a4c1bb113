/*
 * Wraps Google Play Games through GPSAndroid behind platform-neutral calls for sign-in,
 * leaderboards and achievements. Init must run first: it starts the service, hooks the GPSCallback
 * sign-in events, shows PopupGPS once per install, and signs in again if PlayerData says the
 * player used the service before. Race results go through ReportTimes, which maps the track to a
 * leaderboard name and a lap threshold; ReportTime then converts seconds to milliseconds, and
 * ReportScore maps the generic name to the service id. Score and achievement reports are dropped
 * while the player is not signed in.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Encapsulates the online game services, with a clear, simple and platform independent interface.
/// </summary>
public static class GameServices
{
    /// <summary>
    /// PlayerPrefs flag set to 1 once the sign-in popup has been shown, so the popup appears only
    /// on the first Init on a device.
    /// </summary>
    const string prefsKey = "GameServicesAsked";
    static bool initialized = false;
    public enum AchievID { AllTracks, AllColors, AllCarsAllColors, AllCars, MaxSpeed1, MaxSpeed2, BarelyWon, EqualLaps, Track1Lap, Track2Lap, Track3Lap, Track4Lap, Track5Lap, Track6Lap }
    /// <summary>
    /// Translates each AchievID to the id string passed to GPSAndroid. Every enum value has an
    /// entry, so a new AchievID needs one here, or ReportAchiev throws KeyNotFoundException for it.
    /// </summary>
    static readonly Dictionary<AchievID, string> androidAchievIDMap = new Dictionary<AchievID, string>
    {
        {  AchievID.AllTracks, "ACHIEVEMENT_ID_ALL_TRACKS" }
    ,   {  AchievID.AllColors, "ACHIEVEMENT_ID_ALL_COLORS"}
    ,   {  AchievID.AllCarsAllColors, "ACHIEVEMENT_ID_ALL_CARS_ALL_COLORS"}
    ,    {  AchievID.AllCars, "ACHIEVEMENT_ID_ALL_CARS" }
    ,    {  AchievID.MaxSpeed1, "ACHIEVEMENT_ID_MAX_SPEED_1" }
    ,    {  AchievID.MaxSpeed2, "ACHIEVEMENT_ID_MAX_SPEED_2" }
    ,    {  AchievID.BarelyWon, "ACHIEVEMENT_ID_BARELY_WON" }
    ,    {  AchievID.EqualLaps, "ACHIEVEMENT_ID_EQUAL_LAPS" }
    ,    {  AchievID.Track1Lap, "ACHIEVEMENT_ID_TRACK_1_LAP" }
    ,    {  AchievID.Track2Lap, "ACHIEVEMENT_ID_TRACK_2_LAP" }
    ,    {  AchievID.Track3Lap, "ACHIEVEMENT_ID_TRACK_3_LAP" }
    ,    {  AchievID.Track4Lap, "ACHIEVEMENT_ID_TRACK_4_LAP" }
    ,    {  AchievID.Track5Lap, "ACHIEVEMENT_ID_TRACK_5_LAP" }
    ,    {  AchievID.Track6Lap, "ACHIEVEMENT_ID_TRACK_6_LAP" }
    }; 


    static Dictionary<string, int> ap;


    #region Public API (platform independent)


    public static void Init() //Descr: starts the service and listens for its events
    {
        // The guard makes repeated calls do nothing, which also keeps the sign-in handlers from
        // being subscribed twice.
        if (!initialized)
        {

            GPSAndroid.Init();

            ListenForEvents();
            initialized = true;

            if (PlayerPrefs.GetInt(prefsKey, 0) == 0)
            {
                PlayerPrefs.SetInt(prefsKey, 1);
                PopupGPS.Show();
            }
            // Automatic sign-in happens only for players whose earlier sign-in succeeded, as
            // recorded by PlayerAuthenticated through PlayerData.LoggedWithGameService.
            if (PlayerData.loggedWithGameService)
            {
                AuthenticatePlayer();
            }

        }
    }
    public static void AuthenticatePlayer()
    {
        GPSAndroid.SignIn();

    }

    public static bool IsPlayerAuthenticated()
    {
        return GPSAndroid.IsConnected();  
    }

    public static void LogOut()
    {
        GPSAndroid.SignOut();
    }

    public static void ShowLeaderboards()
    {

        GPSAndroid.ShowLeaderboards();
    }
    public static void ShowAchievements()
    {

        GPSAndroid.ShowAchievs();

    }


    /// <summary>
    /// Each track and direction pair yields a leaderboard suffix, a lap time in seconds that earns
    /// the lap achievement, and an index for ReportLapAchiev. Example: Canyon reversed with a 70.5
    /// s lap gives "ravine"; since 70.5 &lt;= 71 it reports Track4Lap, then "bestlap_ravine", and,
    /// if reportTotalTime is set, "totaltime_ravine".
    /// </summary>
    public static void ReportTimes(TrackInfo trackInfo, float lapTime, float totalTime, bool reportTotalTime = true)
    {
        string leaderboardName = string.Empty;
        float barelyWonTime = 0;
        int trackIndex = -1;

        if (trackInfo.track == TrackInfo.Track.Monza)
        {
            if (trackInfo.reversed)
            {
                leaderboardName = "aznom";
                barelyWonTime = 127;
                trackIndex = 2;
            }
            else
            {
                leaderboardName = "monza";
                barelyWonTime = 124;
                trackIndex = 0;
            }

        }
        else if (trackInfo.track == TrackInfo.Track.Canyon)
        {
            if (trackInfo.reversed)
            {
                leaderboardName = "ravine";
                barelyWonTime = 71;
                trackIndex = 3;
            }
            else
            {
                leaderboardName = "canyon";
                barelyWonTime = 70;
                trackIndex = 1;
            }
        }
        else if (trackInfo.track == TrackInfo.Track.Country)
        {
            if (trackInfo.reversed)
            {
                leaderboardName = "highway";
                barelyWonTime = 76;
                trackIndex = 5;
            }
            else
            {
                leaderboardName = "country";
                barelyWonTime = 77;
                trackIndex = 4;
            }
        }

        // For a track not matched above, the threshold stays 0, the index stays -1 (which
        // ReportLapAchiev ignores) and the leaderboard name stays empty.
        if (lapTime <= barelyWonTime)
        {
            ReportLapAchiev(trackIndex);
        }

        ReportLapTime(leaderboardName, lapTime);

        if (reportTotalTime)
        {
            ReportTotalTime(leaderboardName, totalTime);
        }
    }

    public static void ReportLapTime(string trackLeaderboardName, float time)
    {
        ReportTime("bestlap_" + trackLeaderboardName, time);
    }

    public static void ReportTotalTime(string trackLeaderboardName, float time)
    {
        ReportTime("totaltime_" + trackLeaderboardName, time);
    }

    private static void ReportTime(string leaderboardID, float time)
    {
        // Seconds become whole milliseconds by truncation, so 71.2349 s gives 71234.
        long timeInMs = (int)(time * 1000);

        if (IsPlayerAuthenticated())
            ReportScore(leaderboardID, timeInMs);  
    }

    public static void ReportAchiev(AchievID achievID)
    {
        if (IsPlayerAuthenticated())
            GPSAndroid.ReportAchiev(androidAchievIDMap[achievID]);         
    }

    public static void ReportLapAchiev(int trackIndex)
    {
        // Indexes 0 to 5 map to Track1Lap through Track6Lap; any other value reports nothing.
        switch (trackIndex) {
        case 0:
            ReportAchiev(AchievID.Track1Lap);
            break;
        case 1:
            ReportAchiev(AchievID.Track2Lap);
            break;
        case 2:
            ReportAchiev(AchievID.Track3Lap);
            break;
        case 3:
            ReportAchiev(AchievID.Track4Lap);
            break;
        case 4:
            ReportAchiev(AchievID.Track5Lap);
            break;
        case 5:
            ReportAchiev(AchievID.Track6Lap);
            break;
        }
    }


    #endregion

    #region Service callbacks and helpers

    static void ScoreReported(string message)
    {
    }
    static void ScoreReportFailed(string reason)
    {

    }
    static void AchievReported(string message)
    {


    }
    static void AchievReportFailed(string reason)
    {

    }
    /// <summary>
    /// Handler for GPSCallback.SignedInEvent: it stores the service's player name, records the
    /// sign-in so later Init calls sign in automatically, and closes the popup.
    /// </summary>
    static void PlayerAuthenticated()
    {
        PlayerData.name = PlayerName();
        PlayerData.LoggedWithGameService();
        PopupGPS.Hide();
    }

    static void PlayerAuthFailed(string reason)
    {
    }
    static string PlayerName()
    {
        return GPSAndroid.PlayerName();			
    }

    static void ReportScore(string id, long val)
    {
        string newId = string.Empty;

        // Only the twelve names that ReportTimes can build are mapped; any other id leaves newId
        // empty, and that empty id is what gets sent.
        switch (id)  { //convert ids to services specific ids
            case "bestlap_monza": newId = "LEADERBOARD_ID_BESTLAP_MONZA"; break;
            case "bestlap_canyon": newId = "LEADERBOARD_ID_BESTLAP_CANYON"; break;
            case "bestlap_aznom": newId = "LEADERBOARD_ID_BESTLAP_AZNOM"; break;
            case "bestlap_ravine": newId = "LEADERBOARD_ID_BESTLAP_RAVINE"; break;
            case "bestlap_country": newId = "LEADERBOARD_ID_BESTLAP_COUNTRY"; break;
            case "bestlap_highway": newId = "LEADERBOARD_ID_BESTLAP_HIGHWAY"; break;
            case "totaltime_monza": newId = "LEADERBOARD_ID_TOTALTIME_MONZA"; break;
            case "totaltime_canyon": newId = "LEADERBOARD_ID_TOTALTIME_CANYON"; break;
            case "totaltime_aznom": newId = "LEADERBOARD_ID_TOTALTIME_AZNOM"; break;
            case "totaltime_ravine": newId = "LEADERBOARD_ID_TOTALTIME_RAVINE"; break;
            case "totaltime_country": newId = "LEADERBOARD_ID_TOTALTIME_COUNTRY"; break;
            case "totaltime_highway": newId = "LEADERBOARD_ID_TOTALTIME_HIGHWAY"; break;
        }

        GPSAndroid.ReportScore(newId, val);

    }

    #endregion

    #region technical stuff
    /// <summary>
    /// There is no matching unsubscribe, so Init's guard is what prevents duplicate handlers.
    /// </summary>
    static void ListenForEvents()
    {
        GPSCallback.SignedInEvent += PlayerAuthenticated;
        GPSCallback.SignInErrorEvent += PlayerAuthFailed;

    }

    static void UnlistenFromEvents()
    {

    }
    #endregion

}
