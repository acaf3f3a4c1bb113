// Stand-in for UnityEngine.Component: a part of a GameObject, with the GameObject's shortcuts.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.tf; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		internal override string GetName() { return (object)go != null ? go.name : base.GetName(); }

		internal override void SetName(string value)
		{
			if ((object)go != null) go.name = value;
			else base.SetName(value);
		}

		/// <summary>Called on an engine component's clone after its fields were copied (Instantiate).</summary>
		internal virtual void Cloned() { }

		public bool CompareTag(string tag) { return go.tag == tag; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public Component GetComponent(Type type) { return go.GetComponent(type); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public Component[] GetComponents(Type type) { return go.GetComponents(type); }

		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

		public Renderer renderer { get { return go.renderer; } }

		public Collider collider { get { return go.collider; } }

		public Rigidbody rigidbody { get { return go.rigidbody; } }

		public Camera camera { get { return go.camera; } }

		public AudioSource audio { get { return go.audio; } }
	}
}
