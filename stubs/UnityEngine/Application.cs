// Stand-in for Unity's Application, Screen and SystemInfo: levels, quitting, platform and device facts from the host.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static int level = -1;
		internal static string levelName = "";

		public static int loadedLevel { get { return level; } }

		public static string loadedLevelName { get { return levelName; } }

		/// <summary>The level loads at the frame's end: every root not kept is destroyed, then the scene is built and woken.</summary>
		public static void LoadLevel(int index)
		{
			if (Valid(index, index.ToString())) Runtime.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			int index = Runtime.LevelIndex(name);
			if (Valid(index, name)) Runtime.pendingLevel = index;
		}

		public static AsyncOperation LoadLevelAsync(string name) { return LoadAsync(Runtime.LevelIndex(name), name); }

		static AsyncOperation LoadAsync(int index, string name)
		{
			var op = new AsyncOperation { level = index };
			if (Valid(index, name)) Runtime.loads.Add(op);
			else op.isDoneValue = true;
			return op;
		}

		static bool Valid(int index, string name)
		{
			if (index >= 0 && index < Runtime.scenes.Count) return true;
			Debug.LogError("Level '" + name + "' (" + index + ") couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		/// <summary>Stops the host and saves PlayerPrefs.</summary>
		public static void Quit()
		{
			Host.quit = true;
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Always Android in this stub, whatever the host, where Unity reports the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static int targetFrameRate { get; set; } = -1;

		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

		public static string persistentDataPath
		{
			get
			{
				string path = Host.persistentDataPath ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static NetworkReachability internetReachability { get { return Host.network; } }
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }

		public static int height { get { return Host.screenHeight; } }

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	/// <summary>
	/// Unity's SleepTimeout also has NeverSleep (-1), which this stub lacks.
	/// </summary>
	public sealed class SleepTimeout
	{
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static bool supportsGyroscope { get { return Host.supportsGyroscope; } }

		public static bool supportsAccelerometer { get { return Host.supportsAccelerometer; } }
	}
}
