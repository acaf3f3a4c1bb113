/*
 * Tests TrackController and DesertTrackController by calling CheckpointPassed for a car directly,
 * setting Timer.time by hand, and moving car transforms. The constructor builds the smallest scene
 * a race reads; each test then builds a track with Build, through LapTrack or Desert, which wires
 * it to the GameController and calls Init. Lap tracks need SetupCars before any checkpoint is
 * passed. Host.Step and Host.Run advance frames so that what the track updates per frame, such as
 * the place and the wrong-way sign, is refreshed. Dispose destroys every root object and, with
 * them, their children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The track's rules, its checkpoints passed as the checkpoints report them: laps, checkpoint
// order, wrong way, best lap, places, the finish; and the desert's checkpoint groups.
public class TrackControllerTests : IDisposable
{
	readonly List<GameObject> roots = new List<GameObject>();
	readonly GameController control;
	readonly UIControl ui;
	readonly RaceFinishedPlace firstPlace;
	readonly Car[] cars = new Car[3];
	TrackController track;

	// The least a race needs around its track: the UI's displays and a GameController, held by an
	// inactive object so that neither wakes, the wrong-way sign, and three cars (the player's first).
	public TrackControllerTests()
	{
		Fixture.Init();
		PlayerData.Load();
		PlayerStats.Load();
		PlayerData.trainingRaces = 0;
		// Race time starts at 0, so each lap time is the difference between the times Lap is
		// given.
		Timer.time = 0;
		Global.raceData = new RaceData(new CarInfo(CarModel.Vice, 0));
		Global.raceData.trackInfo = new TrackInfo(TrackInfo.Track.Monza);

		GameObject held = Root("Held");
		held.SetActive(false);
		control = held.AddComponent<GameController>();
		// The UI is set both on the controller and as the static instance, so it is found either
		// way.
		control.ui = ui = UIControl.instance = held.AddComponent<UIControl>();
		ui.lapDisplay = Child(held).AddComponent<TextMesh>();
		ui.bestLapDisplay = Child(held).AddComponent<TextMesh>();
		ui.timeDisplay = Child(held).AddComponent<TextMesh>();
		ui.placeDisplay = Child(held).AddComponent<TextMesh>();
		ui.speedDisplay = held.AddComponent<SpeedDisplay>();
		ui.raceFinishedOverlay = Child(held).AddComponent<RaceFinishedOverlay>();
		firstPlace = Child(held).AddComponent<RaceFinishedPlace>();
		firstPlace.nameDisplay = Child(held).AddComponent<TextMesh>();
		firstPlace.timeDisplay = Child(held).AddComponent<TextMesh>();
		firstPlace.underlay = firstPlace.gameObject.AddComponent<MeshRenderer>();
		ui.raceFinishedOverlay.places = new[] { firstPlace };

		GameObject wrongWay = Root("WrongWay");
		// The sign starts hidden, so a renderer enabled later can only come from the wrong-way
		// display.
		wrongWay.AddComponent<MeshRenderer>().enabled = false;
		ui.wrongWayDisplay = wrongWay.AddComponent<WrongWayDisplay>();

		for (int i = 0; i < cars.Length; i++)
		{
			cars[i] = Root("Car" + i).AddComponent<Car>();
			cars[i].id = i;
		}
		cars[0].playerName = "Ann";
		cars[0].gameObject.AddComponent<Drivetrain>();
		// Disabled so that it does nothing in the frames the tests run.
		cars[0].gameObject.AddComponent<CarController>().enabled = false;
		control.cars = cars;
	}

	public void Dispose()
	{
		foreach (GameObject root in roots)
		{
			UnityEngine.Object.DestroyImmediate(root);
		}
	}

	[Fact]
	public void SkippedCheckpointDoesNotCount()
	{
		LapTrack(3);

		// Checkpoint 1 is skipped, so 2 to 4 are ignored and the lap stays at 0; passing 1 to 4
		// afterwards finishes it, 4 being the finish.
		Pass(0, 0, 2, 3, 4);

		Assert.Equal(0, track.playerProgresses[0].currentLap);
		Assert.Equal(0, track.playerProgresses[0].currentCheckpointNum);
		Assert.Equal("lap 1/3", ui.lapDisplay.text);

		Pass(0, 1, 2, 3, 4);

		Assert.Equal(1, track.playerProgresses[0].currentLap);
		Assert.Equal("lap 2/3", ui.lapDisplay.text);
	}

	[Fact]
	public void PlayerPassingTwoCheckpointsBackwardsIsShownTheWrongWay()
	{
		LapTrack(3);
		Renderer sign = ui.wrongWayDisplay.renderer;
		// The rival driving backwards must not show the sign, nor the player passing 2 twice; only
		// the player going back to 1 afterwards does.
		Pass(1, 0, 1, 2, 2, 1);
		Pass(0, 0, 1, 2, 2);
		Host.Run(0.3f);
		Assert.False(sign.enabled);

		Pass(0, 1);
		Host.Run(0.3f);

		Assert.True(sign.enabled);
	}

	[Fact]
	public void BestLapIsTheFastestLapSoFar()
	{
		LapTrack(4);

		// Laps end at 30, 55 and 95 s, so they take 30, 25 and 40 s and the best is 25.
		Lap(0, 30);
		Assert.Equal("best 00:30:00", ui.bestLapDisplay.text);
		Assert.True(ui.bestLapDisplay.gameObject.activeSelf);
		Lap(0, 55);
		Lap(0, 95);

		Assert.Equal(25, track.playerProgresses[0].bestLapTime);
		Assert.Equal("best 00:25:00", ui.bestLapDisplay.text);
	}

	[Fact]
	public void PlaceCountsTheCarsAheadOnTheRoadOrOnALaterLap()
	{
		LapTrack(3);
		// Cars sit on the +z line: the rival at 100 is ahead of the player at 60 and the other at
		// 30 behind, giving 2/3; once the car at 30 completes a lap it counts as ahead too, giving
		// 3/3.
		Host.Step();
		cars[0].transform.position = new Vector3(0, 0, 60);
		cars[1].transform.position = new Vector3(0, 0, 100);
		cars[2].transform.position = new Vector3(0, 0, 30);

		Host.Run(1);
		Assert.Equal("2/3", ui.placeDisplay.text);

		Lap(2, 20);
		Host.Step();
		Assert.Equal("3/3", ui.placeDisplay.text);
	}

	[Fact]
	public void RaceEndsAfterTheLastLapWithThePlayersTotalTimeInTheResults()
	{
		LapTrack(2);

		Lap(0, 30);
		Assert.False(track.playerProgresses[0].finished);
		// Laps of 30 and 40 s end the two-lap race at 70 s, shown as 01:10:00.
		Lap(0, 70);

		Assert.True(track.playerProgresses[0].finished);
		Assert.True(ui.raceFinishedOverlay.gameObject.activeSelf);
		Assert.Equal("Ann", firstPlace.nameDisplay.text);
		Assert.Equal("01:10:00", firstPlace.timeDisplay.text);

		// Driving on over the finish changes nothing.
		Lap(0, 100);
		// Laps passed after finishing are not added to the total.
		Assert.Equal(70, track.GetTotalTimeForPlayer());
	}

	[Fact]
	public void TrackCountingAllItsCheckpointsEndsTheLapBackAtTheFirst()
	{
		// A checkpoint count of -1 puts all five checkpoints in the lap, so the lap closes on
		// passing checkpoint 0 again.
		Build<TrackController>(5, 2, -1);
		track.SetupCars(cars);

		Pass(0, 0, 1, 2, 3, 4, 0);

		Assert.Equal(1, track.playerProgresses[0].currentLap);
		Assert.Equal("lap 2/2", ui.lapDisplay.text);
	}

	[Theory]
	[InlineData(60.5f, true)]
	[InlineData(75f, false)]
	[InlineData(0f, false)]
	public void PlayerBarelyWonOnlyWhenTheRivalFinishedUnderASecondLater(float rivalTime, bool barely)
	{
		LapTrack(1);
		// One-lap race, so the player's 60 s lap is the total: a rival at 60.5 s is 0.5 s behind,
		// one at 75 s is 15 s behind, and 0 means the rival has not finished.
		track.playerProgresses[0].lapTimes[0] = 60;
		track.playerProgresses[1].lapTimes[0] = rivalTime;
		track.playerProgresses[1].finished = rivalTime > 0;

		Assert.Equal(barely, track.HasPlayerBarelyWon());
	}

	[Theory]
	[InlineData(1, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 })]
	[InlineData(2, new[] { 10, 11, 2, 13, 4, 7, 8, 21, 9 })]
	[InlineData(3, new[] { 2, 3, 12, 11, 10, 18, 7, 6, 16, 15, 1 })]
	public void DesertEntryChoosesItsCheckpointGroupAndDropsTheOthers(int entry, int[] group)
	{
		// The entry chooses the group; each group lists 1-based positions among the 21 built
		// checkpoints, in the order the track must use them.
		Global.raceData.trackInfo = new TrackInfo(TrackInfo.Track.Desert) { additionalParam = entry };
		TrackCheckpoint[] all = Desert();

		// One frame lets the desert track pick its group; the dropped checkpoints then compare
		// equal to null, as destroyed Unity objects do.
		Host.Step();

		Assert.Equal(group.Select(n => all[n - 1]), track.checkpoints);
		Assert.Equal(group.Length, all.Count(checkpoint => checkpoint != null));
		Assert.Equal("cp 0/" + group.Length, ui.lapDisplay.text);
	}

	[Fact]
	public void DesertWithoutAnEntryDrawsTenToTwelveCheckpointsAnewEachRace()
	{
		Global.raceData.trackInfo = new TrackInfo(TrackInfo.Track.Desert);
		var orders = new HashSet<string>();

		for (int race = 0; race < 5; race++)
		{
			TrackCheckpoint[] all = Desert();
			Host.Step();

			Assert.InRange(track.checkpoints.Length, 10, 12);
			Assert.Equal(track.checkpoints.Length, all.Count(checkpoint => checkpoint != null));
			// Each race's order is recorded as indexes into its own 21 checkpoints; at least two
			// of the five orders must differ.
			orders.Add(string.Join(",", track.checkpoints.Select(checkpoint => Array.IndexOf(all, checkpoint))));
		}

		Assert.True(orders.Count > 1);
	}

	// A lap track: five checkpoints, the last at the finish, and twenty buoys 10 m apart along +z.
	void LapTrack(int lapCount)
	{
		// Checkpoint 0 is where a lap starts and checkpoint 4, the count, is the finish.
		Build<TrackController>(5, lapCount, 4);
		track.SetupCars(cars);
	}

	// The desert's 21 checkpoints, as they are before the track drops the unused ones. The track
	// does not update: it has no cars.
	TrackCheckpoint[] Desert()
	{
		// The desert's checkpoints run from 0 to 20, with 20 given as the count.
		Build<DesertTrackController>(21, 1, 20);
		track.enabled = false;
		return track.GetComponentsInChildren<TrackCheckpoint>();
	}

	void Build<T>(int checkpoints, int lapCount, int checkpointCount) where T : TrackController
	{
		GameObject go = Root("Track");
		track = go.AddComponent<T>();
		track.lapCount = lapCount;
		track.checkpointCount = checkpointCount;
		track.checkpoints = new TrackCheckpoint[checkpoints];
		for (int i = 0; i < checkpoints; i++)
		{
			track.checkpoints[i] = Child(go).AddComponent<TrackCheckpoint>();
		}
		// Twenty buoys at z = 0 to 190; every car starts at buoy 1, z = 10.
		track.buoys = new Transform[20];
		for (int i = 0; i < track.buoys.Length; i++)
		{
			track.buoys[i] = Child(go).transform;
			track.buoys[i].position = new Vector3(0, 0, i * 10);
		}
		track.startBuoy = 1;
		track.startLocations = new[] { track.buoys[1], track.buoys[1], track.buoys[1] };
		control.track = track;
		track.Init(control, -1);
	}

	void Pass(int car, params int[] checkpoints)
	{
		foreach (int checkpoint in checkpoints)
		{
			track.CheckpointPassed(car, checkpoint);
		}
	}

	// The car's next lap, every checkpoint in order, ending at that race time.
	void Lap(int car, float time)
	{
		Timer.time = time;
		// Starts after the car's current checkpoint, so a lap can be completed from wherever the
		// car stands; every pass happens at the same race time.
		for (int checkpoint = track.playerProgresses[car].currentCheckpointNum + 1; checkpoint <= track.checkpointCount; checkpoint++)
		{
			track.CheckpointPassed(car, checkpoint);
		}
	}

	GameObject Root(string name)
	{
		var go = new GameObject(name);
		// Recorded so that Dispose destroys it.
		roots.Add(go);
		return go;
	}

	static GameObject Child(GameObject parent)
	{
		var go = new GameObject("Child");
		// Parented so that it is destroyed with its root in Dispose.
		go.transform.parent = parent.transform;
		return go;
	}
}
