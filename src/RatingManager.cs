/*
 * Decides when to ask for a store rating. Init runs once per launch and counts launches down in
 * PlayerPrefs. TryShowing shows the Android prompt at most once per session, only after a game was
 * played and the countdown reached zero, and then restarts the countdown at launchesBetweenAsks.
 */
using UnityEngine;

public static class RatingManager
{
    #region public (platform independent) stuff
    const string prefsKey = "Rate";
    const int launchesBetweenAsks = 5;
    public static bool hasPlayedAGame = false; //only set it once to true
    static bool hasLaunchedEnoughTimes = false;
    static bool hasRatedThisSession = false; //only set it once to true

    public static void Init()
    {
        InitPlugin();

        // Trace: after a prompt the stored value is 5; the next five launches store 4, 3, 2, 1 and
        // 0, and the sixth reads 0 and allows asking. A first install reads the default 0 and is
        // eligible at once.
        int prefsVal = PlayerPrefs.GetInt(prefsKey, 0);

        if (prefsVal <= 0)
            hasLaunchedEnoughTimes = true;
        else    
            prefsVal--;
        
        PlayerPrefs.SetInt(prefsKey, prefsVal);    


    }

    public static bool TryShowing()
    {
        if (hasPlayedAGame && hasLaunchedEnoughTimes && !hasRatedThisSession)
        {
            hasRatedThisSession = true;
            PlayerPrefs.SetInt(prefsKey, launchesBetweenAsks); //reset 'launch counter'            
            return Show();
        }

        return false;
    }
    #endregion

    static void InitPlugin()
    {
    }

    static bool Show()
    {
        return RatingAndroid.Show();
    }
}
