// Stand-in for UnityEngine.Object: the base of every engine object; a destroyed one equals null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;

		int id = ++lastId;
		string objectName = "";
		internal bool destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }

		internal virtual string GetName() { return objectName; }

		internal virtual void SetName(string value) { objectName = value; }

		public int GetInstanceID() { return id; }

		public override bool Equals(object other)
		{
			if (other == null) return destroyed;
			var o = other as Object;
			return (object)o != null && this == o;
		}

		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		/// <summary>A copy of a plain asset (not a GameObject or Component), for Instantiate.</summary>
		internal virtual Object Copy()
		{
			var copy = (Object)MemberwiseClone();
			copy.id = ++lastId;
			copy.destroyed = false;
			return copy;
		}

		public static void Destroy(Object obj) { Runtime.QueueDestroy(obj); }

		public static void DestroyImmediate(Object obj) { Runtime.DestroyNow(obj); }

		/// <summary>
		/// This stub marks the root of the target's hierarchy as kept, whereas Unity acts only on
		/// root objects or components on them, and for a child it logs a warning and keeps nothing.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original) { return Runtime.Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Runtime.Clone(original, true, position, rotation); }

		/// <summary>Components (or GameObjects) of that type on active objects of the loaded scenes; never prefabs.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Runtime.objects)
			{
				if (go.isPrefab || go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			var result = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, found.Count) : new Object[found.Count];
			found.CopyTo(result);
			return result;
		}
	}
}
