// Stand-in for the Burstly currency SDK: only remembers the name of the object its answers would go to (the game uses no currency).
public static class BurstlyCurrency
{
	private static string callbackGameObjectName;

	public static void setCallbackGameObjectName(string name)
	{
		callbackGameObjectName = name;
	}
}
