using UnityEngine;

public static class Device
{
	public static bool IsConnected()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	// Screen width over height, e.g. 16/9 on a 1280x720 screen.
	public static float ScreenAspectRaw
	{
		get { return (float)Screen.width / Screen.height; }
	}
}
