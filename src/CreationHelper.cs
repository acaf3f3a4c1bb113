using UnityEngine;

public static class CreationHelper
{
	/// <summary>
	/// A new object, named after the script, holding only that script.
	/// </summary>
	public static T SpawnScriptInstance<T>(Transform parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	public static T Spawn<T>(Object prefab, Vector3 position) where T : Component
	{
		return GameObjectOf(Object.Instantiate(prefab, position, Quaternion.identity)).GetComponent<T>();
	}

	/// <summary>
	/// A copy of the prefab under the parent, at the prefab's own local position and rotation.
	/// </summary>
	public static T SpawnLocal<T>(Object prefab, Transform parent) where T : Component
	{
		Transform prefabTransform = GameObjectOf(prefab).transform;
		return SpawnLocal<T>(prefab, parent, prefabTransform.localPosition, prefabTransform.localRotation);
	}

	public static T SpawnLocal<T>(string resourcesPath, Transform parent, Vector3 localPosition) where T : Component
	{
		Object prefab = Resources.Load(resourcesPath);
		return SpawnLocal<T>(prefab, parent, localPosition, GameObjectOf(prefab).transform.localRotation);
	}

	private static T SpawnLocal<T>(Object prefab, Transform parent, Vector3 localPosition, Quaternion localRotation) where T : Component
	{
		Transform tf = GameObjectOf(Object.Instantiate(prefab)).transform;
		tf.parent = parent;
		tf.localPosition = localPosition;
		tf.localRotation = localRotation;
		return tf.GetComponent<T>();
	}

	// A prefab is either a GameObject or one of its components.
	private static GameObject GameObjectOf(Object obj)
	{
		GameObject go = obj as GameObject;
		return go != null ? go : ((Component)obj).gameObject;
	}
}
