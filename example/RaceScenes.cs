// The host's part (not the game): the race levels and the prefabs and assets the game loads.
// The stand-in track is a flat straight road along +z with checkpoints across it.
using UnityEngine;

/// <summary>
/// Builds the race side of the game: RegisterAssets makes the prefabs once, and BuildLevel builds a
/// level scene that uses them.
/// </summary>
public static class RaceScenes
{
	// The road's checkpoints: the first just ahead of the start, the last at the finish.
	const int checkpointNum = 6;
	/// <summary>
	/// The checkpoints of a prefab track lie at z = 10 + i * 60, that is 10, 70, 130, 190, 250 and
	/// 310, with the finish at z = 310.
	/// </summary>
	const float firstCheckpointZ = 10, checkpointGap = 60;

	/// <summary>
	/// RegisterAssets fills these and BuildLevel hands them to the GameController, so assets must
	/// be registered before any level is built, as Program.Boot does.
	/// </summary>
	static Object normalTrack, reverseTrack, tutorialTrack, desertArrow;

	public static void RegisterAssets()
	{
		normalTrack = Host.Prefab(() => Track("Track", false));
		reverseTrack = Host.Prefab(() => Track("TrackReverse", true));
		// The tutorial track is made by the same builder as the normal one and differs only in its
		// object name.
		tutorialTrack = Host.Prefab(() => Track("TrackTutorial", false));
		desertArrow = Host.Prefab(() =>
		{
			var arrow = Build.Rend("DesertArrow", null).gameObject.AddComponent<DesertArrow>();
			arrow.followHeight = 3;
			return arrow.gameObject;
		});

		// A fresh local model is declared in each pass, so each lambda captures its own model;
		// capturing the loop variable i would give all six lambdas its final value, 6.
		for (int i = 0; i < 6; i++)
		{
			var model = (CarModel)i;
			Host.RegisterAsset("Cars/" + model, Host.Prefab(() => Car(model)));
		}
		Host.RegisterAsset("Recordings/RecordingManager", Host.Prefab(Recordings));
	}

	static GameObject Car(CarModel model)
	{
		var go = new GameObject(model.ToString());
		var car = go.AddComponent<Car>();
		car.type = model;
		car.body = Build.Rend(go);
		car.skins = Build.Textures(4);
		Build.Box(go, new Vector3(2, 1.5f, 4));
		go.AddComponent<Rigidbody>();
		go.AddComponent<Drivetrain>();
		// Drivetrain is added before CarController, whose Awake looks it up with GetComponent.
		go.AddComponent<CarDynamics>();
		go.AddComponent<CarController>();
		return go;
	}

	// Every track direction gets the built-in drives of src/Resources/Recordings for every car.
	static GameObject Recordings()
	{
		var drives = new TextAsset[4];
		// Drive1 to Drive4 are loaded by name from the Recordings resources.
		for (int i = 0; i < drives.Length; i++) drives[i] = (TextAsset)Resources.Load("Recordings/Drive" + (i + 1));

		var go = new GameObject("RecordingManager");
		var manager = go.AddComponent<RecordingManager>();
		var all = new TrackRecordings[6];
		for (int i = 0; i < all.Length; i++)
		{
			var recs = Build.Obj("Recordings" + i, go.transform).AddComponent<TrackRecordings>();
			// All six car fields of every TrackRecordings point to the same array object, so every
			// car and track direction shares the same four drives.
			recs.blaze = recs.bullet = recs.r18 = recs.sunstorm = recs.tsunami = recs.vice = drives;
			all[i] = recs;
		}
		// Even indices are the normal directions and odd ones the reverse directions of the three
		// tracks.
		manager.monzaNormalRecordings = all[0];
		manager.monzaRevRecordings = all[1];
		manager.canyonNormalRecordings = all[2];
		manager.canyonRevRecordings = all[3];
		manager.countryNormalRecordings = all[4];
		manager.countryRevRecordings = all[5];
		return go;
	}

	static GameObject Track(string name, bool reverse)
	{
		var go = new GameObject(name);
		var track = go.AddComponent<TrackController>();
		track.isReverse = reverse;
		track.lapCount = 1;	// a straight road: one lap
		// checkpointCount is set one lower than the six checkpoints made, so it is 5.
		track.checkpointCount = checkpointNum - 1;
		track.checkpoints = new TrackCheckpoint[checkpointNum];
		for (int i = 0; i < checkpointNum; i++)
		{
			var cp = Build.Obj("Checkpoint" + i, go.transform);
			Build.At(cp, 0, 0, firstCheckpointZ + i * checkpointGap);
			// Each checkpoint is a trigger box 30 wide across the road, 6 high and 6 deep along
			// it.
			Build.Box(cp, new Vector3(30, 6, 6), true);
			track.checkpoints[i] = cp.AddComponent<TrackCheckpoint>();
		}
		Road(go, track);
		return go;
	}

	// Start locations behind the first checkpoint, and a buoy every 20 m along the road.
	static void Road(GameObject go, TrackController track)
	{
		track.startLocations = new Transform[4];
		for (int i = 0; i < 4; i++)
			track.startLocations[i] = Build.At(Build.Obj("Start" + i, go.transform), i % 2 == 0 ? -2 : 2, 0, 2 - (i / 2) * 8).transform;
		track.buoys = new Transform[20];
		for (int i = 0; i < track.buoys.Length; i++)
			track.buoys[i] = Build.At(Build.Obj("Buoy" + i, go.transform), 6, 0, -20 + i * 20).transform;
		// Buoy 1 is the one at z = 0.
		track.startBuoy = 1;
	}

	public static void BuildLevel(string name)
	{
		var ui = Build.Obj("UI");
		// The UI sits 1000 units above the road, and UiCamera puts its camera at (0, 1000, -10);
		// touchables are placed around their root's position, so grid slot 0 is at (-7.5, 995.5,
		// 0).
		ui.transform.position = new Vector3(0, 1000, 0);
		var uiCam = Build.UiCamera(ui.transform.position);

		var controlGo = Build.Obj("GameController");
		var control = controlGo.AddComponent<GameController>();
		Build.Obj("SettingsMenu", controlGo.transform).AddComponent<SettingsMenu>();
		control.normalTrackPrefab = normalTrack;
		control.reverseTrackPrefab = reverseTrack;
		control.tutorialPrefab = tutorialTrack;
		control.wallMaterial = new PhysicMaterial();

		control.camControl = Build.Obj("CarCameras").AddComponent<CarCamerasController>();
		// In a level only the car camera carries the MainCamera tag; the UI camera keeps the
		// default "Untagged".
		var mainCam = Build.Cam("MainCamera", control.camControl.transform, Vector3.zero, "MainCamera");
		mainCam.gameObject.AddComponent<CarCameras>();
		mainCam.gameObject.AddComponent<MainCam>();
		control.auxCam = Build.Cam("AuxCamera", null, Vector3.zero).gameObject;
		control.auxCam.AddComponent<CarCameras>();

		control.ui = BuildUI(ui, uiCam);
		control.timer = Build.Obj("Timer").AddComponent<Timer>();

		// These names must match the level names registered in Program.Boot; only the desert gets
		// a track built into the scene here.
		if (name == "Desert")
			control.track = Desert();
		if (name == "Country Track")
			Build.Obj("Arrows").AddComponent<CountryTrackArrows>().arrows = Build.Mat();

		// Unlike the menu's, the level's overlay is parented to the UI and is enabled at start.
		Build.Overlay(ui.transform, true);
	}

	static UIControl BuildUI(GameObject ui, Camera uiCam)
	{
		var t = ui.transform;
		var control = ui.AddComponent<UIControl>();

		// The countdown text starts inactive, with an AudioSource beside it for its two clips.
		var countdown = Build.Text("Countdown", t, "", false);
		countdown.gameObject.AddComponent<AudioSource>();
		control.countdown = countdown.gameObject.AddComponent<Countdown>();
		control.countdown.soundClips = new[] { new AudioClip(), new AudioClip() };

		control.lapDisplay = Build.Text("Lap", t);
		control.bestLapDisplay = Build.Text("BestLap", t);
		control.timeDisplay = Build.Text("Time", t);
		control.placeDisplay = Build.Text("Place", t);

		control.speedDisplay = Build.Obj("SpeedDisplay", t).AddComponent<SpeedDisplay>();
		control.speedDisplay.speedDisplay = Build.Text("Speed", t);
		control.speedDisplay.rpmDisplay = Build.Text("Rpm", t, "", false);
		control.speedDisplay.speedBarMaterial = Build.Mat();

		var wrongWay = Build.Text("WrongWay", t, "wrong way");
		// WrongWay stays active but with its renderer off, and Program.PrintScreen leaves out text
		// whose renderer is disabled.
		wrongWay.renderer.enabled = false;
		control.wrongWayDisplay = wrongWay.gameObject.AddComponent<WrongWayDisplay>();

		control.firstTimeHelp = Build.Text("FirstTimeHelp", t, "tap ? for help").gameObject.AddComponent<FirstTimeHelp>();
		control.tutorialLabels = Build.Text("TutorialLabels", t, "training: drive to the finish", false).gameObject;

		var help = Build.Obj("IngameHelp", t, false);
		control.ingameHelp = help;
		var helpTexts = help.AddComponent<IngameHelp>();
		helpTexts.steerTilt = Build.Text("SteerTilt", help.transform, "tilt to steer").gameObject;
		helpTexts.steerTiltBG = Build.Rend("SteerTiltBG", help.transform).gameObject;
		helpTexts.steerSwipe = Build.Text("SteerSwipe", help.transform, "swipe to steer").gameObject;
		helpTexts.swipeHandbrakeObject = Build.Rend("SwipeHandbrake", help.transform).gameObject;
		helpTexts.swipeHandbrakeText = Build.Text("SwipeHandbrakeText", help.transform, "handbrake").gameObject;
		helpTexts.tiltHandbrakeObject = Build.Rend("TiltHandbrake", help.transform).gameObject;
		helpTexts.tiltHandbrakeText = Build.Text("TiltHandbrakeText", help.transform, "handbrake").gameObject;

		// These five buttons are listed for hiding with the settings, while SettingsAction is not;
		// all of them send their action to the UI object, where UIControl is.
		var hidden = new[] { "MenuAction", "AuxCamAction", "StopRecordingAction", "ResetCarAction", "HelpAction" };
		control.buttonsToHideWithSettings = new GameObject[hidden.Length];
		for (int i = 0; i < hidden.Length; i++)
			control.buttonsToHideWithSettings[i] = Build.Button(hidden[i], ui, t);
		Build.Button("SettingsAction", ui, t);

		control.exitOverlay = Build.Obj("ExitOverlay", t, false);
		Build.Text("ExitLabel", control.exitOverlay.transform, "leave the race?");
		Build.Button("ConfirmExitAction", ui, control.exitOverlay.transform);
		Build.Button("CancelExitAction", ui, control.exitOverlay.transform);

		control.raceFinishedOverlay = Results(ui);

		var buttons = Build.Obj("MobileControllerButtons", t).AddComponent<MobileControllerButtons>();
		// The driving controls are BoolButtons with no sound, which only keep a pressed flag that
		// CarController reads through MobileControllerButtons.instance.
		buttons.throttleButton = Build.Touchable("Throttle", t).AddComponent<BoolButton>();
		buttons.brakeButton = Build.Touchable("Brake", t).AddComponent<BoolButton>();
		buttons.handbrakeButton = Build.Touchable("Handbrake", t).AddComponent<BoolButton>();
		buttons.gearUpButton = Build.Touchable("GearUp", t).AddComponent<BoolButton>();
		buttons.gearDownButton = Build.Touchable("GearDown", t).AddComponent<BoolButton>();
		buttons.tiltHandbrakeSpot = Build.Obj("TiltHandbrakeSpot", t).transform;

		// The steering slider is a whole row wide; its indicator moves along it.
		var sliderGo = Build.Slider("Steering", t, 4.5f);
		// Build.Slider put it at x = -4, so it is moved to x = 0, and the collider is widened to 8
		// so it spans x = -4 to 4, the same range as startX and endX.
		Build.At(sliderGo, 0, 4.5f);
		sliderGo.GetComponent<BoxCollider>().size = new Vector3(8, 0.5f, 0.2f);
		var slider = sliderGo.AddComponent<SteeringSlider>();
		slider.startX = -4;
		slider.endX = 4;
		slider.mainCam = uiCam;
		// The indicator is a child of the slider and moves with it, while the wheel hangs directly
		// from the UI.
		slider.indicator = Build.Rend("SteeringIndicator", sliderGo.transform).transform;
		slider.wheel = Build.Rend("SteeringWheel", t).transform;
		buttons.steeringSlider = slider;

		// Both the multi-touch and single-touch controllers look through the UI camera on all
		// layers.
		var multiTouch = Build.Obj("MTouchController", t).AddComponent<MTouchSCamController>();
		multiTouch.cam = uiCam;
		multiTouch.layerMask = -1;
		var singleTouch = Build.Obj("STouchController", t).AddComponent<STouchSCamController>();
		singleTouch.cam = uiCam;
		singleTouch.layerMask = -1;
		return control;
	}

	static RaceFinishedOverlay Results(GameObject ui)
	{
		var go = Build.Obj("RaceFinishedOverlay", ui.transform, false);
		var overlay = go.AddComponent<RaceFinishedOverlay>();
		overlay.timeLabel = Build.Text("TimeLabel", go.transform);
		overlay.places = new RaceFinishedPlace[4];
		for (int i = 0; i < 4; i++)
		{
			// Each place row is labelled with its position from "1." to "4.".
			var place = Build.Text("Place" + (i + 1), go.transform, (i + 1) + ".").gameObject.AddComponent<RaceFinishedPlace>();
			place.nameDisplay = Build.Text("Name", place.transform);
			place.timeDisplay = Build.Text("Time", place.transform);
			place.underlay = Build.Rend("Underlay", place.transform);
			place.playerColor = Color.yellow;
			overlay.places[i] = place;
		}
		overlay.raceAgainLabel = Build.Text("RaceAgainLabel", go.transform, "race again");
		// Race-again and back-to-menu target the UI object, while swapping times targets the
		// overlay itself.
		Build.Button("RaceAgainAction", ui, go.transform);
		Build.Button("SwapTimesAction", go, go.transform);
		overlay.backButton = Build.Button("BackToMenuAction", ui, go.transform);
		overlay.backLabel = Build.Text("BackLabel", go.transform, "menu").gameObject;
		return overlay;
	}

	// The desert keeps its track in the scene: checkpoints 1 to 10 lie on the road in order
	// (group 1), the others beside it.
	static TrackController Desert()
	{
		// Unlike the prefab tracks, this track is built into the scene, gets no checkpointCount,
		// and names its checkpoints from 1 to 21.
		var go = Build.Obj("DesertTrack");
		var track = go.AddComponent<DesertTrackController>();
		track.arrowPrefab = desertArrow;
		track.lapCount = 1;
		track.checkpoints = new TrackCheckpoint[21];
		for (int i = 0; i < 21; i++)
		{
			var cp = Build.Obj("DesertCheckpoint" + (i + 1), go.transform);
			// With i < 10 the checkpoint lies on the road at z = 10 + i * 30, from 10 to 280; the
			// rest lie at x = 60, z = (i - 10) * 30, so DesertCheckpoint11 (i = 10) sits at (60,
			// 0, 0).
			if (i < 10)
				Build.At(cp, 0, 0, firstCheckpointZ + i * 30);
			else
				Build.At(cp, 60, 0, (i - 10) * 30);
			Build.Box(cp, new Vector3(30, 6, 6), true);
			var checkpoint = cp.AddComponent<DesertTrackCheckpoint>();
			checkpoint.ring = Build.Rend("Ring", cp.transform);
			track.checkpoints[i] = checkpoint;
		}
		// The desert uses the same start places and buoys as the prefab tracks.
		Road(go, track);
		return track;
	}
}
