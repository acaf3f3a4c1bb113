// The host's part (not the game): the plainest objects the scenes are built from.
using UnityEngine;

public static class Build
{
	// The camera the touch controllers of the scene being built look through.
	public static Camera uiCamera;

	// Buttons are laid out on a grid in front of the camera, so that no two of them overlap.
	private static int slot;

	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent)
		{
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
		}
		if (!active) go.SetActive(false);
		return go;
	}

	public static GameObject At(GameObject go, float x, float y, float z = 0)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static Material Mat()
	{
		return new Material((Material)null);
	}

	public static Renderer Rend(GameObject go)
	{
		var r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = Mat();
		return r;
	}

	public static Renderer Rend(string name, Transform parent, bool active = true)
	{
		return Rend(Obj(name, parent, active));
	}

	public static TextMesh Text(string name, Transform parent, string text = "", bool active = true)
	{
		var go = Obj(name, parent, active);
		Rend(go);
		var t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		var c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}

	// A touchable object on the next free grid slot of the screen.
	public static GameObject Touchable(string name, Transform parent, bool active = true)
	{
		var go = Obj(name, parent, active);
		Rend(go);
		Box(go, new Vector3(0.8f, 0.5f, 0.2f));
		var root = parent ? parent.root.position : Vector3.zero;
		go.transform.position = root + new Vector3(-7.5f + slot % 16, -4.5f + (slot / 16) * 0.6f, 0);
		slot++;
		return go;
	}

	// A slider moves along x on a row of its own above the grid (y 3.3 to 4.5).
	public static GameObject Slider(string name, Transform parent, float y)
	{
		var go = Obj(name, parent);
		Rend(go);
		Box(go, new Vector3(0.8f, 0.5f, 0.2f));
		At(go, -4, y);
		return go;
	}

	public static GameObject Button(string action, GameObject target, Transform parent, bool active = true)
	{
		var go = Touchable(action, parent, active);
		var b = go.AddComponent<ButtonWithSound>();
		b.target = target;
		b.action = action;
		return go;
	}

	public static Camera Cam(string name, Transform parent, Vector3 position, string tag = "Untagged")
	{
		var go = Obj(name, parent);
		go.transform.position = position;
		go.tag = tag;
		var cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		return cam;
	}

	// The touch camera and the grid start anew with every scene.
	public static Camera UiCamera(Vector3 origin, string tag = "Untagged")
	{
		slot = 0;
		uiCamera = Cam("UICamera", null, origin + new Vector3(0, 0, -10), tag);
		return uiCamera;
	}

	public static Texture2D[] Textures(int count)
	{
		var result = new Texture2D[count];
		for (int i = 0; i < count; i++) result[i] = new Texture2D(1, 1);
		return result;
	}

	public static LoadingOverlay Overlay(Transform parent, bool enabledAtStart)
	{
		var go = Obj("LoadingOverlay", parent);
		go.transform.localPosition = new Vector3(0, 0, -1);
		var overlay = go.AddComponent<LoadingOverlay>();
		overlay.loadingRenderer = Rend(go);
		overlay.loadingCollider = Box(go, new Vector3(40, 40, 0.1f));
		overlay.enabledAtStart = enabledAtStart;
		go.AddComponent<ScaleToRatio>();
		overlay.hint = Text("LoadingHint", go.transform, "loading", false).gameObject;
		overlay.dots = new GameObject[3];
		for (int i = 0; i < 3; i++) overlay.dots[i] = Text("Dot" + i, go.transform, ".", false).gameObject;
		return overlay;
	}
}
