/*
 * Sets up and runs one race scene. Awake fixes global timing and fills in race data when none
 * exists. Start then builds the track and cars from Global.raceData, wires the cameras and speed
 * display, attaches a recorder to car 0 and playback to the other cars, and starts the race after
 * a four-second countdown. Car index 0 is always the human player, and opponent i pairs with
 * recPlayers[i-1]. Finish events come back through RaceFinished, which counts finishers and, on
 * the player's finish, reports stats, achievements and times. Restarting and quitting both leave
 * through a scene load.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public static GameController instance = null;

	private CarResourceManager carResources;

	public TrackController track;
	public Timer timer;

	public Car[] cars;

	private Recorder rec;
	private RecordingPlayer[] recPlayers;

	public CarCamerasController camControl;

	public GameObject auxCam;

	public UIControl ui;

	private int racersFinishedNum;
	private bool playerFinished;

	public Object normalTrackPrefab, reverseTrackPrefab, tutorialPrefab;

	public PhysicMaterial wallMaterial;

	private SettingsMenu settings;

	void Awake() {
		instance = this;
		Global.Init();
		Application.targetFrameRate = 60;
		// Global.raceData is null when this scene is opened directly, so a one-car race is built
		// from the loaded scene.
		if(Global.raceData == null) CreateDebugRace(); //if we started outside Main scene

		ui.Init(this);

		carResources = CarResourceManager.Create(transform);
	
		RecordingPlayer.Reset();

		// Game time runs at 1.5x real time. The fixed step shrinks to 0.02/1.5 ≈ 0.0133 s, so each
		// physics step covers less simulated time than the default 0.02 s.
		Time.timeScale = 1.5f;
		Time.fixedDeltaTime = 0.02f / Time.timeScale;

		RatingManager.hasPlayedAGame = true;
		Screen.sleepTimeout = 300;

		settings = GetComponentInChildren<SettingsMenu>();
		
		// While training races remain, the race is forced to a single lap.
		if (PlayerData.trainingRaces > 0) Global.raceData.trackInfo.lapOverride = 1;
	}

	void CreateDebugRace() {
		Global.raceData = new RaceData(new TrackInfo(Application.loadedLevelName, false, true));
		Global.raceData.trackInfo.additionalParam = 1;
		// Shrinking carInfos to one entry leaves only the player's car.
		System.Array.Resize(ref Global.raceData.carInfos, 1);
	}

	void Start() {
		Global.LateInit();
		LoadRace(Global.raceData);
		track.SetupCars(cars);
		camControl.SetCamera(0, cars[0].transform, true);
		auxCam.GetComponent<CarCameras>().target = cars[0].transform;
		auxCam.SetActive(false);

		ui.speedDisplay.Init(cars[0].GetComponent<Drivetrain>());

		// The Desert track gets no recorder or ghost playback, and rec and recPlayers stay null
		// there.
		if (Global.raceData.trackInfo.track != TrackInfo.Track.Desert)
			SetupRecording();

		// StartRace fires four seconds from now, lined up with the countdown started on the next
		// line.
		this.Invoke(StartRace, 4f);
		ui.PlayCountdown();

		LoadingOverlay.FadeOut();

		AnalyticsManager.EnteredGame();
		AdManager.GameStarted();
	}

	void SetupRecording() {
		rec = cars[0].gameObject.AddComponent<Recorder>();
		if (Global.startRecordingOnLoad) rec.StartRecording();

		// Sized one shorter than cars because car 0 is the recorded player, so opponent i plays
		// through slot i-1.
		recPlayers = new RecordingPlayer[cars.Length - 1];
		for (int i = 1; i < cars.Length; i++) {
			recPlayers[i-1] = cars[i].gameObject.GetOrAddComponent<RecordingPlayer>();
			recPlayers[i-1].PlayFromBuiltin(0f);
		}
	}

	void LoadRace(RaceData raceData) {
		if (raceData.trackInfo.track != TrackInfo.Track.Desert) {

			// The track already in the scene is replaced by a prefab: the tutorial while training
			// races remain, otherwise the reversed or normal layout. Desert keeps its scene track.
			if(track) Destroy(track.gameObject);
			track = CreationHelper.SpawnLocal<TrackController>(PlayerData.trainingRaces > 0 ? tutorialPrefab :
							raceData.trackInfo.reversed ? reverseTrackPrefab : normalTrackPrefab, null);

		}

		// lapOverride is -1 after RestartGame and 1 during training.
		track.Init(this, raceData.trackInfo.lapOverride);

		LoadCars(raceData.carInfos);
	}

	void LoadCars(CarInfo[] carInfos) {
		// Only the player's car is spawned for offline training races or on Desert, so cars then
		// has length 1.
		bool loadHumanPlayerOnly = (!Device.IsConnected() && PlayerData.trainingRaces > 0)
										|| Global.raceData.trackInfo.track == TrackInfo.Track.Desert;

		cars = new Car[loadHumanPlayerOnly ? 1 : carInfos.Length];
		cars[0] = carResources.SpawnCar(0, carInfos[0], true);
		
		if (!loadHumanPlayerOnly) {
			for (int i = 1; i < carInfos.Length; i++) {
				cars[i] = carResources.SpawnCar(i, carInfos[i], false);
			}
		}
	}

	void StartRace() {
		// Only car 0's controller is enabled at the start signal.
		cars[0].GetComponent<CarController>().enabled = true;
		timer.Run();
		ui.SetForRaceStarted();
	}

	public void RaceFinished(int playerID) {
		// racersFinishedNum is read before the increment, so it acts as a zero-based place: the
		// first finisher gets 0, the second gets 1.
		ui.raceFinishedOverlay.SetFinished(racersFinishedNum, cars[playerID].playerName, playerID == 0, track.GetTotalTimeStringForPlayer(playerID),
													track.GetBestLapTimeStringForPlayer(playerID));

		racersFinishedNum++;
		
		if (playerID == 0) {
			PlayerFinishedRace();
		}
		else {
			recPlayers[playerID-1].StopAfterDelay();
		}

		// Reported when an opponent finishes second after the player has already finished, meaning
		// the player came first, and the track judges the gap barely won.
		if (racersFinishedNum == 2 && playerFinished && playerID != 0 && track.HasPlayerBarelyWon()) 
			GameServices.ReportAchiev(GameServices.AchievID.BarelyWon);
	}

	public void PlayerFinishedRace() {
		cars[0].GetComponent<CarController>().Toggle(false);
		ReportStats();
		ui.SetForPlayerFinished();

		playerFinished = true;

		if (track.HasPlayerDoneEqualLaps() && track.lapCount > 1)
			GameServices.ReportAchiev(GameServices.AchievID.EqualLaps);

		// A training race uses up one training credit instead of submitting times.
		if (PlayerData.trainingRaces > 0)
			PlayerData.trainingRaces--;
		else
			GameServices.ReportTimes(Global.raceData.trackInfo, track.GetBestLapTimeForPlayer(0), track.GetTotalTimeForPlayer(0), track.lapCount > 1);

		PlayerData.Save();
	}

	public void ReportStats() {
		CarInfo carInfo = Global.raceData.carInfos[0];
		PlayerStats.AddCarCompletion(carInfo.model, carInfo.skin);

		TrackInfo trackInfo = Global.raceData.trackInfo;
		PlayerStats.AddTrackCompletion(trackInfo.track, trackInfo.reversed, track.GetBestLapTimeForPlayer(0));

		PlayerStats.SetNewMaxSpeed(ui.speedDisplay.achievedMaxSpeed);

		PlayerStats.Save();
	}

	public void PlayerGoesWrongWay() {
		ui.wrongWayDisplay.Play();
	}

	public void ToggleAuxCam() {
		auxCam.SetActive(!auxCam.activeSelf);
	}

	public void ToggleSettings() {
		// settings is null when no SettingsMenu child exists, and then the call does nothing.
		if (settings) {
			settings.InitWithCar(cars[0].gameObject);
			settings.ToggleAction();
		}
	}

	public void ResetPlayerCar() {
		// The car is moved to the nearest buoy's position and facing.
		Transform buoy = track.GetNearestBuoy(cars[0].transform.position);
		cars[0].GetComponent<CarDynamics>().ResetCarPosition(buoy.position, buoy.eulerAngles);
	}

	public void StopRecording() {
		rec.StopRecording();
		rec.SaveSnapshotsToFile();
	}

	public void RestartGame() {
		// The lap override is cleared to -1 so a restart after training uses the normal lap count.
		Global.raceData.RandomizeOpponents();
		Global.raceData.trackInfo.lapOverride = -1;

		LoadingOverlay.FadeIn(ShowAdOrContinue);
	}

	public void ShowAdOrContinue() {
		// When an interstitial is cached, the restart is handed to AdManager instead of reloading
		// here.
		if (AdManager.IsRaceInterstitialCached()) {
			AdManager.GameWillRestart();
		} else {
			ReloadLevel();
		}
	}

	public void ReloadLevel() {
		Application.LoadLevel(Application.loadedLevel);
	}

	public void QuitToMain() {
		Application.LoadLevel("Main");
		// -2 is Unity's SleepTimeout.SystemSetting, which undoes the 300-second timeout set in
		// Awake.
		Screen.sleepTimeout = -2;
	}


}
