using System;
using System.IO;
using System.Linq;
using Xunit;

// How a race is set up: the opponents and their names, the skins, the tracks' names, the clock.
public class RaceRulesTests
{
	public RaceRulesTests()
	{
		Fixture.Init();
		NameManager.Init();
	}

	[Fact]
	public void RaceHasThreeOpponentsWithDifferentNames()
	{
		PlayerData.name = "Ann";
		for (int i = 0; i < 20; i++)
		{
			var player = new CarInfo(CarModel.Vice, 1);
			var race = new RaceData(player, 3);

			Assert.Equal(4, race.carInfos.Length);
			Assert.Same(player, race.carInfos[0]);
			Assert.Equal("Ann", player.name);
			Assert.Equal(3, race.carInfos.Skip(1).Select(c => c.name).Distinct().Count());
			Assert.All(race.carInfos, c => Assert.InRange(c.skin, 0, 3));
		}
	}

	[Fact]
	public void TsunamiDriverAlwaysMeetsATsunami()
	{
		for (int i = 0; i < 50; i++)
		{
			var race = new RaceData(new CarInfo(CarModel.Tsunami, 0), 3);
			Assert.Contains(race.carInfos.Skip(1), c => c.model == CarModel.Tsunami);
		}
	}

	[Fact]
	public void EqualizedOpponentsDriveThePlayersCarInClampedSkins()
	{
		var race = new RaceData(new CarInfo(CarModel.R18, 9), 3);

		race.EqualizeOpponents();

		Assert.All(race.carInfos, c => Assert.Equal(CarModel.R18, c.model));
		Assert.Equal(new[] { 3, 1, 2, 3 }, race.carInfos.Select(c => c.skin));
		Assert.All(race.carInfos.Skip(1), c => Assert.False(string.IsNullOrEmpty(c.name)));
	}

	[Fact]
	public void DecoratedNameStillContainsTheBaseName()
	{
		for (int i = 0; i < 500; i++)
		{
			Assert.Contains("drifter", NameManager.DecorateName("Drifter").ToLowerInvariant());
		}
	}

	[Fact]
	public void OpponentNamesComeFromTheNamesListNoneAgainWithinFive()
	{
		string[] baseNames = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Common", "Text", "names.txt"));

		// Each name's base is the longest listed name it contains (Sprocket holds Rocket).
		string[] bases = NameManager.GetRandomNames(300).Select(name => baseNames
			.Where(b => name.IndexOf(b, StringComparison.OrdinalIgnoreCase) >= 0)
			.OrderByDescending(b => b.Length).First()).ToArray();

		for (int i = 0; i < bases.Length; i++)
		{
			for (int j = Math.Max(0, i - 5); j < i; j++)
			{
				Assert.NotEqual(bases[j], bases[i]);
			}
		}
	}

	[Fact]
	public void EveryTracksLevelNameLeadsBackToIt()
	{
		foreach (TrackInfo.Track track in Enum.GetValues(typeof(TrackInfo.Track)))
		{
			Assert.Equal(track, new TrackInfo(new TrackInfo(track).GetTrackLevelName()).track);
		}
		Assert.Equal(TrackInfo.Track.Monza, new TrackInfo("Main").track);
	}

	[Fact]
	public void RecordingsFolderAndLeaderboardTellTheDirectionsApart()
	{
		var monza = new TrackInfo(TrackInfo.Track.Monza);
		var canyonReversed = new TrackInfo(TrackInfo.Track.Canyon, true);

		Assert.Equal("MonzaNor", monza.GetRecordingsFolderName());
		Assert.Equal("CanyonRev", canyonReversed.GetRecordingsFolderName());
		Assert.Equal("monza", monza.ToLeaderboardName());
		Assert.Equal("ravine", canyonReversed.ToLeaderboardName());
		Assert.Equal("", new TrackInfo(TrackInfo.Track.Desert).ToLeaderboardName());
	}

	[Theory]
	[InlineData(5.25f, "00:05:25")]
	[InlineData(754.5f, "12:34:50")]
	[InlineData(3723.5f, "01:02:03:50")]
	public void ClockShowsMinutesSecondsAndHundredthsAndHoursPastAnHour(float seconds, string shown)
	{
		Assert.Equal(shown, Timer.FormatTime(seconds));
	}
}
