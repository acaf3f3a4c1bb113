// Stand-in for the Google Play game services plugin's callbacks: the sign-in answers, as static events.
using System;

public static class GPSCallback
{
	public static event Action SignedInEvent;
	public static event Action<string> SignInErrorEvent;

	internal static void OnSignedIn()
	{
		if (SignedInEvent != null)
			SignedInEvent();
	}

	internal static void OnSignInError(string error)
	{
		if (SignInErrorEvent != null)
			SignInErrorEvent(error);
	}
}
