/*
 * Static wrapper over GoogleAnalyticsManager; Init must run first, and single-argument ReportEvent
 * sends the name as category, action and label with value 0.
 */
using UnityEngine;

public static class AnalyticsManager
{
	public static void Init()
	{
		GoogleAnalyticsManager.Init("UA-00000000-0");
	}
	
	public static void EnteredMenu()
	{
		GoogleAnalyticsManager.SetScreen("Menu");
		ReportEvent("Main");
	}
	
	public static void ReportEvent(string eventName)
	{
		GoogleAnalyticsManager.SendEvent(eventName, eventName, eventName, 0L);
	}
	
	public static void ReportEvent(string category, string action, string label)
	{
		GoogleAnalyticsManager.SendEvent(category, action, label, 0L);
	}
	
	public static void WillEnterGame()
	{
	}
	
	public static void EnteredGame()
	{
		// The screen name carries the steering mode, e.g. "Game: Tilt".
		GoogleAnalyticsManager.SetScreen("Game: " + (Options.SteeringWithGyro ? "Tilt" : "Swipe"));		
	}
}
