// Stand-in for the Google Play game services plugin: a local player signs in (name from the PLAYGAMES_PLAYER setting, default "Player"); scores and achievements are kept and printed.
using UnityEngine;
using System;
using System.Collections.Generic;

public static class GPSAndroid
{
	private static bool initialized;
	private static bool connected;
	private static string playerName = "";
	private static bool plusOneShown;

	public static readonly List<string> scores = new List<string>();		// "<id> <value>", in the order reported
	public static readonly List<string> achievements = new List<string>();	// each unlocked id once

	public static void Init()
	{
		initialized = true;
	}

	// Signs in at once when started and online; the answer comes through GPSCallback
	public static void SignIn()
	{
		string error = null;
		if (!initialized)
			error = "not initialized";
		else if (Application.internetReachability == NetworkReachability.NotReachable)
			error = "no network";

		if (error != null)
		{
			Debug.Log("[PlayGames] sign-in failed: " + error);
			GPSCallback.OnSignInError(error);
			return;
		}

		string name = Environment.GetEnvironmentVariable("PLAYGAMES_PLAYER");
		playerName = string.IsNullOrEmpty(name) ? "Player" : name;
		connected = true;

		Debug.Log("[PlayGames] signed in as " + playerName);
		GPSCallback.OnSignedIn();
	}

	public static bool IsConnected()
	{
		return connected;
	}

	public static void SignOut()
	{
		if (connected)
		{
			connected = false;
			Debug.Log("[PlayGames] signed out");
		}
	}

	public static string PlayerName()
	{
		return connected ? playerName : "";
	}

	public static void ReportScore(string leaderboardId, long value)
	{
		scores.Add(leaderboardId + " " + value);
		Debug.Log("[PlayGames] score " + leaderboardId + " " + value);
	}

	public static void ReportAchiev(string achievementId)
	{
		if (!achievements.Contains(achievementId))
			achievements.Add(achievementId);
		Debug.Log("[PlayGames] achievement " + achievementId);
	}

	public static void ShowLeaderboards()
	{
		Debug.Log("[PlayGames] leaderboards: " + (scores.Count > 0 ? string.Join(", ", scores.ToArray()) : "none"));
	}

	public static void ShowAchievs()
	{
		Debug.Log("[PlayGames] achievements: " + (achievements.Count > 0 ? string.Join(", ", achievements.ToArray()) : "none"));
	}

	public static void ShowPlusOne()
	{
		if (!plusOneShown)
		{
			plusOneShown = true;
			Debug.Log("[PlayGames] +1 button shown");
		}
	}

	public static void HidePlusOne()
	{
		if (plusOneShown)
		{
			plusOneShown = false;
			Debug.Log("[PlayGames] +1 button hidden");
		}
	}
}
