using UnityEngine;

/// <summary>
/// The profile's storage, kept as plain PlayerPrefs strings.
/// </summary>
public static class SecurePrefs
{
	// A missing key gives "".
	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key, "");
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
