// Stand-in for Unity's physics, plain: box colliders as axis-aligned boxes, raycasts against them, rigidbodies that only hold state.
namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>The nearest enabled collider (triggers too) on an active object whose layer is in the mask; a ray starting inside a box does not hit it.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (var c in Runtime.colliders)
			{
				if (!c.enabled || c.destroyed || c.gameObject.isPrefab || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				if (!Hit(ray, c.bounds, out t) || t > distance || (found && t >= hitInfo.m_Distance)) continue;
				found = true;
				hitInfo.m_Distance = t;
				hitInfo.m_Collider = c;
			}
			return found;
		}

		// Slab test: the distance along the ray where it enters the box.
		static bool Hit(Ray ray, Bounds box, out float enter)
		{
			float near = 0f, far = float.PositiveInfinity;
			Vector3 o = ray.origin, d = ray.direction, min = box.min, max = box.max;
			enter = 0f;
			bool inside = true;
			for (int axis = 0; axis < 3; axis++)
			{
				if (o[axis] < min[axis] || o[axis] > max[axis]) inside = false;
				if (Mathf.Abs(d[axis]) < 1e-9f)
				{
					if (o[axis] < min[axis] || o[axis] > max[axis]) return false;
					continue;
				}
				float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
				if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
				if (t1 > near) near = t1;
				if (t2 < far) far = t2;
				if (near > far) return false;
			}
			enter = near;
			return !inside;
		}
	}

	public struct RaycastHit
	{
		internal float m_Distance;
		internal Collider m_Collider;

		public Transform transform { get { return (object)m_Collider == null ? null : m_Collider.transform; } }
	}

	public struct LayerMask
	{
		int m_Mask;

		public int value { get { return m_Mask; } }

		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		/// <summary>The rigidbody on this object or its nearest parent that has one.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; (object)t != null; t = t.parentT)
				{
					var body = t.go.GetComponent<Rigidbody>();
					if ((object)body != null) return body;
				}
				return null;
			}
		}

		/// <summary>The world box: axis-aligned, from the object's position and lossyScale (rotation ignored).</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;

		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				var scale = transform.lossyScale;
				var extent = Vector3.Scale(size, scale);
				return new Bounds(transform.position + Vector3.Scale(center, scale), new Vector3(Mathf.Abs(extent.x), Mathf.Abs(extent.y), Mathf.Abs(extent.z)));
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }

		public void Sleep() { }
	}

	public class PhysicMaterial : Object { }
}
