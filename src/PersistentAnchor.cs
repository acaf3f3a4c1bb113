using UnityEngine;

/// <summary>
/// One object kept across scene loads, the parent of the game's services.
/// </summary>
public static class PersistentAnchor
{
	private static Transform anchor;

	public static Transform Get()
	{
		if (anchor == null)
		{
			GameObject go = new GameObject("PersistentAnchor");
			Object.DontDestroyOnLoad(go);
			anchor = go.transform;
		}
		return anchor;
	}
}
