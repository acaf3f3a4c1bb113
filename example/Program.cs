// The host's part (not the game): plays the engine's role for this game. It registers the scenes
// and assets, loads scene 0, then reads the user's input lines and runs frames in between,
// printing after each line what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string dataPath = args.Length > 1 ? args[1]
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "racing-game");
		Boot(dataPath);
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while (!Host.quit && (line = input.ReadLine()) != null)
			Do(line);
		Host.Stop();
		return 0;
	}

	public static void Boot(string dataPath)
	{
		Directory.CreateDirectory(dataPath);
		Host.persistentDataPath = dataPath;
		Host.supportsGyroscope = true;
		Host.supportsAccelerometer = true;
		Host.gravity = new Vector3(0, -1, 0);

		Host.RegisterScene("Loader", MenuScenes.BuildLoader);
		Host.RegisterScene("Main", MenuScenes.BuildMain);
		foreach (var level in new[] { "Monza Track", "Canyon Track", "Country Track", "Desert", "Test Track" })
		{
			string name = level;
			Host.RegisterScene(name, () => RaceScenes.BuildLevel(name));
		}
		RaceScenes.RegisterAssets();

		Host.Start();
		Host.Run(1);
		PrintScreen();
	}

	// One input line: tap NAME, hold NAME SECONDS, drag NAME DX, tilt X, key escape,
	// net on|off, wait SECONDS. Empty lines and lines starting with # are skipped.
	public static void Do(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		Console.WriteLine("> " + line.Trim());
		switch (words[0])
		{
		case "tap":
			Touch(words[1], 0, 0);
			Host.Run(0.5f);
			break;
		case "hold":
			Touch(words[1], 0, Parse(words[2]));
			break;
		case "drag":
			Touch(words[1], Parse(words[2]), 0.5f);
			break;
		case "tilt":
			float x = Parse(words[1]);
			Host.gravity = new Vector3(x, -Mathf.Sqrt(Mathf.Max(0, 1 - x * x)), 0);
			Host.acceleration = Host.gravity;
			Host.Step();
			break;
		case "key":
			Host.PressKey(KeyCode.Escape);
			Host.Run(0.5f);
			break;
		case "net":
			Host.network = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			Host.Step();
			break;
		case "wait":
			Host.Run(Parse(words[1]));
			break;
		default:
			Console.WriteLine("unknown input: " + line);
			return;
		}
		PrintScreen();
	}

	static float Parse(string value)
	{
		return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	// A touch down on the named object, held for the given seconds while it moves dx world units
	// to the right, then lifted.
	static void Touch(string name, float dx, float seconds)
	{
		var go = GameObject.Find(name);
		if (!go)
		{
			Console.WriteLine("nothing named " + name + " on screen");
			return;
		}
		var cam = Build.uiCamera;
		Vector3 from = cam.WorldToScreenPoint(go.transform.position);
		Vector3 to = cam.WorldToScreenPoint(go.transform.position + new Vector3(dx, 0, 0));
		Press(from, TouchPhase.Began);
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < seconds && !Host.quit)
		{
			float done = Mathf.Clamp01((Time.realtimeSinceStartup - start) / seconds);
			Press(Vector3.Lerp(from, to, done), dx != 0 ? TouchPhase.Moved : TouchPhase.Stationary);
		}
		Press(to, TouchPhase.Ended);
		Host.SetTouches();
	}

	static void Press(Vector3 position, TouchPhase phase)
	{
		Host.mousePosition = position;
		Host.SetTouches(new Touch(0, position, phase));
		Host.Step();
	}

	// The texts of the visible TextMeshes, in the order they were made.
	static void PrintScreen()
	{
		var texts = new List<string>();
		foreach (TextMesh mesh in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
		{
			if (mesh.gameObject.activeInHierarchy && mesh.renderer.enabled && !string.IsNullOrEmpty(mesh.text))
				texts.Add(mesh.text.Replace("\n", " "));
		}
		Console.WriteLine("screen: " + string.Join(" | ", texts));
	}
}
