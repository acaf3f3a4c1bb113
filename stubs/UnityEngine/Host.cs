// Not Unity API: the host's door into this engine stand-in (scenes, prefabs, assets, the device, and running frames).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Adds a level (build order = registration order); build makes its objects, which wake when it returns, in creation order.</summary>
		public static void RegisterScene(string name, Action build) { Runtime.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Objects made inside build are prefab assets: never woken or updated, never found, kept across loads; Instantiate clones them.</summary>
		public static T Prefab<T>(Func<T> build) where T : Object
		{
			Runtime.prefabDepth++;
			try { return build(); }
			finally { Runtime.prefabDepth--; }
		}

		/// <summary>Resources.Load(path) returns it, unless a Resources/&lt;path&gt;.txt file beside the assemblies exists.</summary>
		public static void RegisterAsset(string path, Object asset) { Resources.assets[path] = asset; }

		/// <summary>Loads level 0 and steps one frame, so it is loaded and started.</summary>
		public static void Start()
		{
			Application.LoadLevel(0);
			Step();
		}

		/// <summary>One frame: pending level, starts, input, Update, triggers, coroutines, invokes, LateUpdate, end-of-frame destroys.</summary>
		public static void Step() { Runtime.Step(); }

		/// <summary>Frames for that many real seconds (a frame is 1/targetFrameRate, 30 when unset); stops early on quit.</summary>
		public static void Run(float seconds)
		{
			double elapsed = 0;
			while (elapsed + 1e-4 < seconds && !quit)
			{
				elapsed += Runtime.FrameLength;
				Step();
			}
		}

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		/// <summary>Saves PlayerPrefs.</summary>
		public static void Stop() { PlayerPrefs.Save(); }

		/// <summary>The touches of the next frames, until changed.</summary>
		public static void SetTouches(params Touch[] touches) { Input.hostTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

		/// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

		public static Vector3 mousePosition;
		public static Vector3 gravity;
		public static Vector3 acceleration;
		public static bool supportsGyroscope, supportsAccelerometer;
		public static NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int screenWidth = 1280, screenHeight = 720;
		public static string persistentDataPath;
	}
}
