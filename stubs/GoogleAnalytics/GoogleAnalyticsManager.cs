// Stand-in for the Google Analytics plugin: keeps and prints the screens and events it is sent.
using UnityEngine;
using System.Collections.Generic;

public static class GoogleAnalyticsManager
{
	public static string trackingId;
	public static readonly List<string> screens = new List<string>();
	public static readonly List<string> events = new List<string>();	// "category/action/label"

	public static void Init(string trackingId)
	{
		GoogleAnalyticsManager.trackingId = trackingId;
	}

	public static void SetScreen(string screen)
	{
		screens.Add(screen);
		Debug.Log("[Analytics] screen: " + screen);
	}

	public static void SendEvent(string category, string action, string label, long value)
	{
		string sent = category + "/" + action + "/" + label;
		events.Add(sent);
		Debug.Log("[Analytics] event: " + sent);
	}
}
