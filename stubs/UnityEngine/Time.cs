// Stand-in for UnityEngine.Time: frame time from the host's frames (1/targetFrameRate real seconds each).
namespace UnityEngine
{
	public static class Time
	{
		internal static float delta, now, real;
		internal static int frames;
		static float scale = 1f, fixedStep = 0.02f;

		/// <summary>The frame's length times timeScale.</summary>
		public static float deltaTime { get { return delta; } }

		public static float time { get { return now; } }

		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

		public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = value; } }

		public static float realtimeSinceStartup { get { return real; } }

		public static int frameCount { get { return frames; } }
	}
}
