/*
 * Keeps the player's profile as static fields, stored as one ';'-separated string in SecurePrefs
 * under a single key. `Load` parses the fields by position. Empty data, a missing field or a parse
 * error all send it to `Reset`, which restores defaults in memory without saving. `Save` writes
 * the string and flushes PlayerPrefs. `PremiumBought` sets the flag, saves and then fires
 * `PremiumUnlockedEvent`, which the car select pane uses to refresh its buttons.
 */
using System;
using System.Linq;
using UnityEngine;
using MonoBehExtensions;
using EventExtensions;
    
public static class PlayerData
{
	public static event EventDelegate PremiumUnlockedEvent;
	
	private const bool defaultPremiumState = false;
	
	private const string prefsKey = "Player";
	
	public static string name;
	
	public static int lastPlayedCarNum;
	
	/// <summary>
	/// One saved skin index per car, indexed by car number; `Reset` makes six entries.
	/// </summary>
	public static int[] lastPlayerCarSkinNums;
	
	public static bool premiumVersion;
	
	public static int trainingRaces;
	
	public static bool loggedWithGameService;
	
	public static bool IsCarUnlocked(int carNum)
	{
		// Returns true for every car number.
		return true;
	}
	
	public static bool IsTrackUnlocked(int trackNum)
	{
		// Returns true for every track number.
		return true;
	}
	
	public static void SetNick(string newNick)
	{
		name = newNick;
		Save();
	}
	
	/// <summary>
	/// Field order is name, car, skin list, premium bit, name again, training races, login bit.
	/// Load reads the fields by these positions, so a ';' in the name is saved as ':'.
	/// </summary>
	public static void Save()
	{
		var sb = new System.Text.StringBuilder();
		
		sb.Append(name.Replace(';', ':'))
            .Append(';')
			.Append(lastPlayedCarNum)
            .Append(';')
			.AppendCollection(lastPlayerCarSkinNums)
            .Append(';')
			.Append(premiumVersion.ToBit())
            .Append(';')
			.Append(name.Replace(';', ':'))
            .Append(';')
            .Append(trainingRaces)
            .Append(';')
            .Append(loggedWithGameService.ToBit());
        
        SecurePrefs.SetString(prefsKey, sb.ToString());
        PlayerPrefs.Save();
	}
	
	public static void Load()
	{
		try
		{
			var saveData = SecurePrefs.GetString(prefsKey);
            // A missing or empty save goes through the same catch path as corrupt data.
            if (!string.IsNullOrEmpty(saveData))
            {
                var data = saveData.Split(';');
                
                name = data[0];
                lastPlayedCarNum = int.Parse(data[1]);
                lastPlayerCarSkinNums = Helper.ParseStringToIntArray(data[2]);
                premiumVersion = int.Parse(data[3]) == 1;
                // Field 4 holds the name again and is the value `name` keeps.
                name = data[4];
                trainingRaces = int.Parse(data[5]);
                // A string with fewer than seven fields throws here, and the catch resets every
                // field, including those already parsed.
                loggedWithGameService = int.Parse(data[6]) == 1;
            }
            else
            {
                throw new Exception("No data");
            }
		}
		catch (Exception)
		{
			Reset();
		}
	}

	private static void Reset()
	{
		name = "You";
		lastPlayedCarNum = 0;
		// Six zeros: skin 0 for each car.
		lastPlayerCarSkinNums = new int[6];
		premiumVersion = defaultPremiumState;
        trainingRaces = 1;
        loggedWithGameService = false;
	}
	
    public static void PremiumBought()
    {
        premiumVersion = true;
        Save();
        // Fired after the flag is set and saved, so listeners see premium as on.
        PremiumUnlockedEvent.Fire();
    }

    public static void LoggedWithGameService()
    {
        // Saves only the first time the login is recorded.
        if (!loggedWithGameService)
        {
            loggedWithGameService = true;
            Save();
        }
    }
}
