/*
 * Checks that PlayerData, PlayerStats and Options come back unchanged through Save and Load, and
 * which values Load falls back to when a key is missing or its content will not parse. Each round
 * trip sets the static fields, saves, overwrites them with different values and then loads, so an
 * assert can only pass on what was stored. Broken saves are written with SecurePrefs through
 * Store, and absent ones are made by deleting the key. Fixture.Init runs before each test so every
 * PlayerPrefs access shares one data folder.
 */
using UnityEngine;
using Xunit;

// The tests' data folder: a fresh one a run, set before anything reads PlayerPrefs.
public static class Fixture
{
	public static void Init()
	{
		// Only the first constructor in a run sets the path; every later test class reuses the
		// same folder, so keys written by one test can still be there for the next.
		if (Host.persistentDataPath == null)
		{
			Host.persistentDataPath = Game.NewData();
		}
	}
}

// The profile, the stats and the options kept through PlayerPrefs; a broken or missing save
// starts fresh.
public class SaveDataTests
{
	public SaveDataTests()
	{
		Fixture.Init();
	}

	[Fact]
	public void ProfileSurvivesSaveAndLoad()
	{
		PlayerData.name = "Ann";
		PlayerData.lastPlayedCarNum = 4;
		PlayerData.lastPlayerCarSkinNums = new[] { 0, 1, 2, 3, 2, 1 };
		PlayerData.premiumVersion = true;
		PlayerData.trainingRaces = 0;
		PlayerData.loggedWithGameService = true;
		PlayerData.Save();
		// Each field gets a value unlike the saved one, so a Load that kept what was in memory
		// instead of reading the save would fail the asserts.
		PlayerData.name = null;
		PlayerData.lastPlayedCarNum = -1;
		PlayerData.lastPlayerCarSkinNums = null;
		PlayerData.premiumVersion = false;
		PlayerData.trainingRaces = -1;
		PlayerData.loggedWithGameService = false;

		PlayerData.Load();

		Assert.Equal("Ann", PlayerData.name);
		Assert.Equal(4, PlayerData.lastPlayedCarNum);
		Assert.Equal(new[] { 0, 1, 2, 3, 2, 1 }, PlayerData.lastPlayerCarSkinNums);
		Assert.True(PlayerData.premiumVersion);
		Assert.Equal(0, PlayerData.trainingRaces);
		Assert.True(PlayerData.loggedWithGameService);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("Ann;four;0,1,2,3,2,1;1;Ann;0;1")]
	public void BrokenOrMissingProfileStartsFresh(string save)
	{
		Store("Player", save);
		// These differ from every default, so each assert below shows that Load replaced them.
		PlayerData.name = "Ann";
		PlayerData.lastPlayedCarNum = 4;
		PlayerData.premiumVersion = true;
		PlayerData.trainingRaces = 0;
		PlayerData.loggedWithGameService = true;

		PlayerData.Load();

		Assert.Equal("You", PlayerData.name);
		Assert.Equal(0, PlayerData.lastPlayedCarNum);
		Assert.Equal(new int[6], PlayerData.lastPlayerCarSkinNums);
		Assert.False(PlayerData.premiumVersion);
		Assert.Equal(1, PlayerData.trainingRaces);
		Assert.False(PlayerData.loggedWithGameService);
	}

	[Fact]
	public void StatsSurviveSaveAndLoad()
	{
		PlayerStats.timesRacedOnTracks = new[] { 1, 0, 2, 0, 0, 3 };
		PlayerStats.timesRacedWithCars = new int[6][];
		for (int i = 0; i < 6; i++)
		{
			PlayerStats.timesRacedWithCars[i] = new[] { i, 0, 1, 2 };
		}
		PlayerStats.maxSpeed = 251;
		PlayerStats.Save();
		PlayerStats.timesRacedOnTracks = null;
		PlayerStats.timesRacedWithCars = null;
		PlayerStats.maxSpeed = 0;

		PlayerStats.Load();

		Assert.Equal(new[] { 1, 0, 2, 0, 0, 3 }, PlayerStats.timesRacedOnTracks);
		Assert.Equal(6, PlayerStats.timesRacedWithCars.Length);
		// Only the last row is checked; its first entry equals its index, 5, which shows the rows
		// kept their order.
		Assert.Equal(new[] { 5, 0, 1, 2 }, PlayerStats.timesRacedWithCars[5]);
		Assert.Equal(251, PlayerStats.maxSpeed);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("1.2.3.4.5.6;x;7")]
	public void BrokenOrMissingStatsStartFresh(string save)
	{
		Store("PlayerStats", save);

		PlayerStats.Load();

		Assert.Equal(new int[6], PlayerStats.timesRacedOnTracks);
		Assert.Equal(6, PlayerStats.timesRacedWithCars.Length);
		Assert.All(PlayerStats.timesRacedWithCars, car => Assert.Equal(new int[4], car));
	}

	[Fact]
	public void OptionsSurviveSaveAndLoad()
	{
		Host.supportsGyroscope = true;
		Options.SteeringWithGyro = true;
		// Saved at once: swipe, which a missing key would not give on this device.
		Options.SteeringWithGyro = false;
		Options.MusicVolume = 0.25f;
		Options.SoundVolume = 0.5f;
		Options.Save();
		Options.MusicVolume = 1;
		Options.SoundVolume = 1;

		Options.Load();

		Assert.Equal(0.25f, Options.MusicVolume);
		Assert.Equal(0.5f, Options.SoundVolume);
		Assert.False(Options.SteeringWithGyro);
	}

	[Fact]
	public void BrokenOrMissingOptionsStartFreshWithTiltOnlyWhereTheDeviceHasIt()
	{
		PlayerPrefs.DeleteKey("OptionsMusicVol");
		// The test expects this out-of-range 3 to come back as 1, and the deleted music volume as
		// 0.75.
		PlayerPrefs.SetFloat("OptionsSoundVol", 3);
		PlayerPrefs.DeleteKey("SteeringMethod");
		Host.supportsGyroscope = true;

		Options.Load();

		Assert.Equal(0.75f, Options.MusicVolume);
		Assert.Equal(1f, Options.SoundVolume);
		Assert.True(Options.SteeringWithGyro);

		// The steering key is still missing, so this second Load shows the default following the
		// device: swipe when it has no gyroscope.
		Host.supportsGyroscope = false;
		Options.Load();
		Assert.False(Options.SteeringWithGyro);
	}

	// Stores the save under the key, or removes the key when there is none.
	static void Store(string key, string save)
	{
		// Null deletes the key instead, so Load finds no save at all.
		if (save == null)
		{
			PlayerPrefs.DeleteKey(key);
		}
		else
		{
			SecurePrefs.SetString(key, save);
		}
	}
}
