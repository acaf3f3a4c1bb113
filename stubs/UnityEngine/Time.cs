// Stand-in for UnityEngine.Time: frame time from the host's frames (1/targetFrameRate real seconds each).
namespace UnityEngine
{
	public static class Time
	{
		internal static float delta, now, real, fixedNow, levelLoadTime;
		internal static int frames;
		internal static bool inFixed;
		static float scale = 1f, fixedStep = 0.02f;

		/// <summary>The frame's length times timeScale (fixedDeltaTime inside FixedUpdate).</summary>
		public static float deltaTime { get { return inFixed ? fixedStep : delta; } }

		public static float smoothDeltaTime { get { return delta; } }

		public static float time { get { return inFixed ? fixedNow : now; } }

		public static float fixedTime { get { return fixedNow; } }

		public static float timeSinceLevelLoad { get { return now - levelLoadTime; } }

		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

		public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = value; } }

		public static float realtimeSinceStartup { get { return real; } }

		public static int frameCount { get { return frames; } }
	}
}
