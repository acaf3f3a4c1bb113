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

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isPrefab = Runtime.prefabDepth > 0;
			tf = new Transform();
			tf.go = this;
			components.Add(tf);
			Runtime.objects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var type in components) AddComponent(type);
		}

		public Transform transform { get { return tf; } }

		public GameObject gameObject { get { return this; } }

		public string tag { get; set; } = "Untagged";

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

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			foreach (RequireComponent need in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var type in new[] { need.m_Type0, need.m_Type1, need.m_Type2 })
					if (type != null && GetComponent(type) == null) AddComponent(type);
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

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (var c in components)
				if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(type.IsInstanceOfType).ToArray();
		}

		/// <summary>Depth first from this object, only on active objects (Unity 4).</summary>
		public T GetComponentInChildren<T>()
		{
			var found = new List<T>();
			Gather(found, false, true);
			return found.Count > 0 ? found[0] : default(T);
		}

		public Component GetComponentInChildren(Type type)
		{
			foreach (var c in GetComponentsInChildren<Component>())
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Gather(found, includeInactive, false);
			return found.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return Array.FindAll(GetComponentsInChildren<Component>(includeInactive), type.IsInstanceOfType);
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

		public void SendMessage(string methodName) { Runtime.SendMessage(this, methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { Runtime.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { Runtime.SendMessage(this, methodName, value, options); }

		public void SendMessage(string methodName, SendMessageOptions options) { Runtime.SendMessage(this, methodName, null, options); }

		/// <summary>An active object of the loaded scenes (or kept across loads) with that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (var go in Runtime.objects)
				if (!go.isPrefab && !go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in Runtime.objects)
				if (!go.isPrefab && !go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}
}
