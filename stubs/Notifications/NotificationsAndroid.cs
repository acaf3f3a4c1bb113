// Stand-in for the Android local notifications plugin: keeps and prints the repeating notifications it is asked to set.
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public static class NotificationsAndroid
{
	public static readonly SortedDictionary<int, string> scheduled = new SortedDictionary<int, string>();	// id -> what is set

	public static void Init()
	{
	}

	public static void ClearAll(bool includingScheduled)
	{
		scheduled.Clear();
		Debug.Log("[Notifications] cleared");
	}

	// A notification with the same id replaces the earlier one
	public static void SetRepeatingNotification(int id, DateTime date, long intervalMs, string ticker, string title, string message)
	{
		string set = date.ToString("yyyy-MM-dd HH:mm ddd", CultureInfo.InvariantCulture) + " every " + intervalMs + " ms: " + title + " / " + message;
		scheduled[id] = set;
		Debug.Log("[Notifications] #" + id + " " + set);
	}
}
