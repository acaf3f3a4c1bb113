// Stand-in for UnityEngine.GameObject: a named object holding components, active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform tf;
		internal bool activeSelfFlag = true;
		internal bool isPrefab;	// made inside Host.Prefab: an asset, never woken
		internal bool kept;		// DontDestroyOnLoad

		public GameObject(string name)
		{
			this.name = name;
			isPrefab = Runtime.prefabDepth > 0;
			tf = new Transform();
			tf.go = this;
			components.Add(tf);
			Runtime.objects.Add(this);
		}

		public Transform transform { get { return tf; } }

		/// <summary>
		/// Any string is kept as the tag here, unlike Unity, which throws for a tag not defined in
		/// the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		/// <summary>
		/// No range check here: Unity rejects a layer outside 0..31, but this stub stores any int.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy { get { return activeSelfFlag && ((object)tf.parentT == null || tf.parentT.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			if (before != activeInHierarchy) Runtime.ActivationChanged(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			Runtime.Added(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (var c in components)
				if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		/// <summary>Depth first from this object, only on active objects (Unity 4).</summary>
		public T GetComponentInChildren<T>()
		{
			var found = new List<T>();
			Gather(found, false, true);
			return found.Count > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Gather(found, includeInactive, false);
			return found.ToArray();
		}

		void Gather<T>(List<T> found, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (var c in components)
			{
				if (!(c is T)) continue;
				found.Add((T)(object)c);
				if (firstOnly) return;
			}
			foreach (var child in tf.children)
			{
				child.gameObject.Gather(found, includeInactive, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		public void SendMessage(string methodName) { Runtime.SendMessage(this, methodName, null); }

		public void SendMessage(string methodName, object value) { Runtime.SendMessage(this, methodName, value); }

		/// <summary>An active object of the loaded scenes (or kept across loads) with that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (var go in Runtime.objects)
				if (!go.isPrefab && !go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}
}
