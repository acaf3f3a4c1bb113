// Stand-in for Unity's physics, plain: box colliders as axis-aligned boxes, raycasts against them, rigidbodies that only hold state.
namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		/// <summary>The nearest enabled collider (triggers too) on an active object whose layer is in the mask; a ray starting inside a box does not hit it.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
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
				hitInfo.m_Point = ray.GetPoint(t);
				hitInfo.m_Collider = c;
			}
			return found;
		}

		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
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
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;

		public Vector3 point { get { return m_Point; } set { m_Point = value; } }

		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }

		public float distance { get { return m_Distance; } set { m_Distance = value; } }

		public Collider collider { get { return m_Collider; } }

		public Transform transform { get { return (object)m_Collider == null ? null : m_Collider.transform; } }

		public Rigidbody rigidbody { get { return (object)m_Collider == null ? null : m_Collider.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		public PhysicMaterial material { get; set; }

		public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }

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
		bool sleeping;

		public bool isKinematic { get; set; }

		public bool useGravity { get; set; } = true;

		public float mass { get; set; } = 1f;

		public float drag { get; set; }

		public Vector3 velocity { get; set; }

		public Vector3 angularVelocity { get; set; }

		public void Sleep() { sleeping = true; }

		public void WakeUp() { sleeping = false; }

		public bool IsSleeping() { return sleeping; }
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }

		public PhysicMaterial(string name) { this.name = name; }

		public float dynamicFriction { get; set; }

		public float staticFriction { get; set; }

		public float bounciness { get; set; }
	}
}
