// Stand-in for the Android rating prompt plugin: asks the player to rate the game and reports it shown.
using UnityEngine;

public static class RatingAndroid
{
	public static bool Show()
	{
		Debug.Log("[Rating] rate this game?");
		return true;
	}
}
