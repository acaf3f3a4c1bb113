using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example in its own process, as a player would: an input script and a data folder.
public static class Game
{
	public static string NewData()
	{
		string dir = Path.Combine(Path.GetTempPath(), "racing-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static string Play(string data, params string[] lines)
	{
		return Run("Example.dll", data, null, lines);
	}

	public static string Run(string program, string data, string player, params string[] lines)
	{
		string script = Path.Combine(data, "input.txt");
		File.WriteAllLines(script, lines);
		var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, program)}\" \"{script}\" \"{data}\"")
		{
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		if (player != null) info.Environment["PLAYGAMES_PLAYER"] = player;
		using (var process = Process.Start(info))
		{
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	// A profile whose training race is done: the first start, then the training race.
	public static string Trained()
	{
		string data = NewData();
		Play(data, "tap CancelAction", "tap PlayAction", "tap SwipeAction", "wait 5", "hold Throttle 25", "tap RaceAgainAction");
		return data;
	}

	// The screens printed: [0] at the start, [i] after the i-th input line.
	public static string[] Screens(string output)
	{
		return output.Split('\n').Where(line => line.StartsWith("screen:")).ToArray();
	}

	// The part of the output that follows the given input line.
	public static string After(string output, string line)
	{
		int at = output.IndexOf("> " + line + "\n");
		Assert.True(at >= 0, "no input line " + line);
		return output.Substring(at);
	}

	public static string Prefs(string data)
	{
		return File.ReadAllText(Path.Combine(data, "playerprefs.txt"));
	}
}
