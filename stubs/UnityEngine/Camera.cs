// Stand-in for UnityEngine.Camera: projection between the screen and the world; draws nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }

		public float orthographicSize { get; set; } = 5f;

		public float fieldOfView { get; set; } = 60f;

		public float nearClipPlane { get; set; } = 0.3f;

		public int eventMask { get; set; } = -1;

		/// <summary>Screen width / height.</summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (var go in Runtime.objects)
				{
					if (go.isPrefab || go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					foreach (var c in go.components)
					{
						var cam = c as Camera;
						if ((object)cam != null && cam.enabled) return cam;
					}
				}
				return null;
			}
		}

		// Half the view's height at that distance in front of the camera.
		float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		/// <summary>A screen point (pixels from the bottom left; z = distance in front of the camera) in the world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			var local = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0f) h = 1e-6f;
			return new Vector3((local.x / (h * aspect) + 1f) * 0.5f * Screen.width, (local.y / h + 1f) * 0.5f * Screen.height, local.z);
		}

		/// <summary>From the near plane at that screen point, along the view.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}
}
