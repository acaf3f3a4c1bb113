/*
 * Checks how Recorder writes snapshots as text and saves drives to files. One test formats a
 * snapshot under a decimal-comma culture and parses it back. The other saves two recordings for
 * the reversed Canyon track and checks the numbered files and the counter file. Cars made by Drive
 * are destroyed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// The player's recorded drives: the snapshot lines and the numbered files they are saved to.
public class RecorderTests : IDisposable
{
	readonly List<GameObject> roots = new List<GameObject>();

	public RecorderTests()
	{
		Fixture.Init();
	}

	public void Dispose()
	{
		foreach (GameObject root in roots)
		{
			UnityEngine.Object.DestroyImmediate(root);
		}
	}

	[Fact]
	public void SnapshotLineReadsBackWhateverTheCulture()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// With a decimal comma in place, any formatting that depends on the current culture shows
		// up as a mismatch in the asserts below.
		var decimalComma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		decimalComma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = decimalComma;
		try
		{
			var text = new StringBuilder();
			new Recorder.Snapshot(new Vector3(1.254f, -0.5f, 1234.567f), new Vector3(0, 359.96f, 12.34f), 12.3456f).AppendTo(text);
			// Position rounds to two decimals, rotation to one and time to three: 1.254 gives
			// 1.25, 359.96 gives 360.0 and 12.3456 gives 12.346.
			Assert.Equal("1.25,-0.50,1234.57 0.0,360.0,12.3 12.346\n", text.ToString());

			var snapshot = new Recorder.Snapshot(text.ToString().TrimEnd('\n'));

			Assert.Equal(new Vector3(1.25f, -0.5f, 1234.57f), snapshot.position);
			Assert.Equal(new Vector3(0, 360, 12.3f), snapshot.rotation);
			Assert.Equal(12.346f, snapshot.time);
		}
		finally
		{
			// This is restored in finally so that a failed assert cannot leave the comma culture
			// in place for later tests.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void EachSavedDriveGoesToTheNextNumberedFile()
	{
		Global.raceData = new RaceData(new CarInfo(CarModel.Vice, 0));
		Global.raceData.trackInfo = new TrackInfo(TrackInfo.Track.Canyon, true);
		string folder = Path.Combine(Application.persistentDataPath, "Races", "CanyonRev");
		if (Directory.Exists(folder))
		{
			// Starting with no folder makes the numbering begin at Vice1.
			Directory.Delete(folder, true);
		}
		// The time is fixed so that every saved snapshot carries time 4, which is checked below.
		Timer.time = 4;

		Assert.Equal("Vice1.txt", Drive().SaveSnapshotsToFile());
		Recorder second = Drive();
		Assert.Equal("Vice2.txt", second.SaveSnapshotsToFile());
		// Saving the same recorder a second time returns an empty string, and Vice.txt still reads
		// 2.
		Assert.Equal("", second.SaveSnapshotsToFile());

		Assert.Equal("2", File.ReadAllText(Path.Combine(folder, "Vice.txt")));
		string[] lines = File.ReadAllText(Path.Combine(folder, "Vice2.txt")).Split('\n');
		Assert.Equal(3, lines.Length);
		Assert.All(lines, line => Assert.Equal(4f, new Recorder.Snapshot(line).time));
	}

	// A Vice recording from where it stands.
	Recorder Drive()
	{
		var go = new GameObject("Vice");
		roots.Add(go);
		go.AddComponent<Car>().type = CarModel.Vice;
		Recorder recorder = go.AddComponent<Recorder>();
		recorder.StartRecording();
		return recorder;
	}
}
