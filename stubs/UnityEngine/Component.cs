// Stand-in for UnityEngine.Component: a part of a GameObject, with the GameObject's shortcuts.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.tf; } }

		internal override string GetName() { return (object)go != null ? go.name : base.GetName(); }

		internal override void SetName(string value)
		{
			if ((object)go != null) go.name = value;
			else base.SetName(value);
		}

		/// <summary>Called on an engine component's clone after its fields were copied (Instantiate).</summary>
		internal virtual void Cloned() { }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return go.renderer; } }

		public Rigidbody rigidbody { get { return go.rigidbody; } }

		public Camera camera { get { return go.camera; } }

		public AudioSource audio { get { return go.audio; } }
	}
}
