/*
 * Caches this object's camera at Awake so other code can fetch it statically through Get.
 */
using UnityEngine;

public class MainCam : MonoBehaviour {
	private static Camera cam;

	void Awake () {
		cam = camera;
	}

	public static Camera Get() {
		return cam;
	}
}
