// Stand-in for UnityEngine.Debug: the log goes to standard output (exceptions to standard error); drawing does nothing.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Context arguments are ignored, unlike Unity, which highlights that object in the editor;
	/// isDebugBuild is fixed at true.
	/// </summary>
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }

		public static void Log(object message, Object context) { Log(message); }

		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }

		public static void LogWarning(object message, Object context) { LogWarning(message); }

		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }

		public static void LogError(object message, Object context) { LogError(message); }

		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }

		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
