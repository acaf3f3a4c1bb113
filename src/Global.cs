/*
 * Holds process-wide race state and runs one-time startup. `Init` loads saved player data, options
 * and stats and starts several managers. `LateInit` starts the store, game services, notifications
 * and escape handling. A flag guards each of them, so repeat calls do nothing.
 */
using UnityEngine;

public static class Global
{
    public static RaceData raceData;
    public static bool startRecordingOnLoad = true;
    
    private static bool initialized = false;
    private static bool lateInitialized = false;
    
    public static bool forceBuiltinCarSetups = false;

    public static void LateInit()
    {
        if (!lateInitialized)
        {
            StoreManager.Create();
            GameServices.Init();
            Notifications.Set();
            EscapeButtonHandler.Init();

            lateInitialized = true;
        }
    }

    public static void Init()
    {
        if (!initialized)
        {
            PlayerData.Load();
            Options.Load();
            NameManager.Init();
            PlayerStats.Load();
            RecordingManager.Init();
            RatingManager.Init();
            AnalyticsManager.Init();
            AdManager.Create();

            initialized = true;
        }
    }
}
