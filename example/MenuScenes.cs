// The host's part (not the game): the "Loader" and "Main" scenes, built with the plainest objects
// the game's scripts reference.
using UnityEngine;

/// <summary>
/// Builds the menu scenes that Program.Boot registers as "Loader" and "Main"; each method fills an
/// empty scene with objects and wires the fields the game's scripts read.
/// </summary>
public static class MenuScenes
{
	public static void BuildLoader()
	{
		// UiCamera resets the button grid and sets Build.uiCamera, which Program.Touch later uses
		// to turn object positions into screen points.
		Build.UiCamera(Vector3.zero, "MainCamera");

		// AudioControl's Awake sets the static instance and keeps its object across loads, and
		// every ButtonWithSound calls AudioControl.instance.Play, so the buttons of later scenes
		// depend on this object built here.
		var audioGo = Build.Obj("AudioControl");
		var audio = audioGo.AddComponent<AudioControl>();
		audio.musicSource = audioGo.AddComponent<AudioSource>();
		audio.musicSource.clip = new AudioClip();
		// Music plays from a source on the AudioControl object itself and sounds from one on a
		// child, so AudioControl can set their volumes and mutes separately.
		audio.soundSource = Build.Obj("Sound", audioGo.transform).AddComponent<AudioSource>();
		audio.buttonClip = new AudioClip();

		var loaderGo = Build.Obj("Loader");
		var loader = loaderGo.AddComponent<Loader>();
		loader.bar = Build.Obj("LoadingBar", loaderGo.transform).AddComponent<LoadingBar>();
		// The bar's renderer sits on a grandchild "Bar", and its transform is handed to the
		// LoadingBar.
		loader.bar.tf = Build.Rend("Bar", loader.bar.transform).transform;
	}

	public static void BuildMain()
	{
		// The grid restarts at slot 0, so Touchables take grid places in creation order: slot n
		// goes to x = -7.5 + n % 16, y = -4.5 + (n / 16) * 0.6 around the Menu root at the origin;
		// for example slot 5 is at (-2.5, -4.5) and slot 17 at (-6.5, -3.9).
		var cam = Build.UiCamera(Vector3.zero, "MainCamera");
		cam.gameObject.AddComponent<MainCam>();
		var touch = Build.Obj("TouchController").AddComponent<STouchSCamController>();
		touch.cam = cam;
		// A layer mask of -1 has every bit set, so the touch controller tests objects on all
		// layers.
		touch.layerMask = -1;

		var menuGo = Build.Obj("Menu");
		var menu = menuGo.AddComponent<MenuController>();
		// Buttons that target menuGo send their action through SendMessage to the components on
		// the Menu object, where MenuController is.
		var ui = menuGo.transform;

		// Main pane
		var mainPane = Build.Obj("MainPane", ui);
		menu.mainPane = mainPane.AddComponent<Pane>();
		Build.Text("Title", mainPane.transform, "main menu");
		// Each button's GameObject is named after its action, which is the name Program.Touch
		// looks up with GameObject.Find.
		foreach (var action in new[] { "PlayAction", "OptionsAction", "CreditsAction", "RankingAction", "AchievsAction" })
			Build.Button(action, menuGo, mainPane.transform);
		menu.unlockButton = Build.Button("UnlockAction", menuGo, mainPane.transform);
		Build.Text("TrainingRaceCount", mainPane.transform).gameObject.AddComponent<TrainingRaceCountDisplay>();

		// The exit overlay starts inactive; its two buttons still target menuGo, so confirming or
		// cancelling reaches MenuController.
		menu.exitOverlay = Build.Obj("ExitOverlay", ui, false);
		Build.Text("ExitLabel", menu.exitOverlay.transform, "exit the game?");
		Build.Button("ConfirmExitAction", menuGo, menu.exitOverlay.transform);
		Build.Button("CancelExitAction", menuGo, menu.exitOverlay.transform);

		// These builders run in this order, and each one takes grid slots for its touchables, so
		// moving a call moves the buttons built after it.
		menu.optionsPage = BuildOptions(ui);
		menu.creditsPage = Build.Obj("CreditsPage", ui, false);
		menu.creditsPage.AddComponent<Credits>();
		Build.Text("CreditsText", menu.creditsPage.transform, "credits");
		menu.storePage = BuildStore(ui, menu, cam);
		menu.carSelectPane = BuildCarSelect(ui);
		menu.trackSelectPane = BuildTrackSelect(ui);

		// Popups
		menu.gcDeniedPopup = Build.Obj("GcDeniedPopup", ui, false);
		menu.gcDeniedPopup.AddComponent<Popup>();
		// A popup's buttons target the popup object itself, so their actions go to the Popup
		// component on it, not to MenuController.
		Build.Button("CancelAction", menu.gcDeniedPopup, menu.gcDeniedPopup.transform);

		menu.noNetPopup = Build.Obj("NoNetPopup", ui, false);
		menu.noNetPopup.AddComponent<PopupNoNet>();
		Build.Text("NoNetText", menu.noNetPopup.transform, "no internet connection");
		Build.Button("ContinueAction", menu.noNetPopup, menu.noNetPopup.transform);
		Build.Button("CancelAction", menu.noNetPopup, menu.noNetPopup.transform);

		var controls = Build.Obj("ControlsPopup", ui, false);
		menu.controlsPopup = controls.AddComponent<PopupControls>();
		Build.Text("ControlsText", controls.transform, "tilt or swipe?");
		// Tilt, swipe and cancel are sent to the PopupControls object.
		foreach (var action in new[] { "TiltAction", "SwipeAction", "CancelAction" })
			Build.Button(action, controls, controls.transform);

		var gps = Build.Obj("GPSPopup", ui, false);
		menu.gpsPopup = gps.AddComponent<PopupGPS>();
		Build.Text("GPSText", gps.transform, "sign in to game services? privacy policy");
		Build.Button("ContinueAction", gps, gps.transform);
		Build.Button("CancelAction", gps, gps.transform);

		// With no parent the overlay's local position is its world position, z = -1, between the
		// camera at z = -10 and the menu at z = 0; it starts disabled here.
		Build.Overlay(null, false);
	}

	static GameObject BuildOptions(Transform ui)
	{
		// The options page starts inactive, and its two page buttons target the page so
		// OptionsPageSwitcher receives them.
		var page = Build.Obj("OptionsPage", ui, false);
		var switcher = page.AddComponent<OptionsPageSwitcher>();
		switcher.checkboxOnMat = Build.Mat();
		switcher.checkboxOffMat = Build.Mat();
		switcher.soundPageLabel = Build.Text("SoundPageLabel", page.transform, "sound");
		switcher.controlsPageLabel = Build.Text("ControlsPageLabel", page.transform, "controls");
		switcher.soundPageCheckbox = Build.Rend("SoundCheckbox", page.transform);
		switcher.controlsPageCheckbox = Build.Rend("ControlsCheckbox", page.transform);
		Build.Button("SwitchToSoundPage", page, page.transform);
		Build.Button("SwitchToControlsPage", page, page.transform);

		switcher.soundPage = Build.Obj("SoundPage", page.transform);
		Build.Text("MusicLabel", switcher.soundPage.transform, "music");
		// The music row is at y = 4.5 and the sound row at y = 3.9, inside the slider band above
		// the grid.
		Slider("MusicSlider", switcher.soundPage.transform, true, 4.5f);
		Build.Text("SoundLabel", switcher.soundPage.transform, "sound fx");
		Slider("SoundSlider", switcher.soundPage.transform, false, 3.9f);

		switcher.controlsPage = Build.Obj("ControlsPage", page.transform);
		var controls = switcher.controlsPage.AddComponent<OptionsControlsSwitcher>();
		controls.activeTilt = Build.Mat();
		controls.inactiveTilt = Build.Mat();
		controls.activeSwipe = Build.Mat();
		controls.inactiveSwipe = Build.Mat();
		// The switcher gets the renderers of the two touchable buttons themselves, the
		// MeshRenderers Build.Rend gave them.
		controls.tiltRenderer = Build.Button("TiltChosenAction", switcher.controlsPage, switcher.controlsPage.transform).renderer;
		controls.swipeRenderer = Build.Button("SwipeChosenAction", switcher.controlsPage, switcher.controlsPage.transform).renderer;
		return page;
	}

	// A volume slider runs from x = -4 to x = 4 on a row of its own.
	static void Slider(string name, Transform parent, bool isMusic, float y)
	{
		// Build.Slider places the slider at x = -4, the same as startX, so a new slider starts at
		// the left end of its range.
		var slider = Build.Slider(name, parent, y).AddComponent<VolumeSlider>();
		slider.isMusic = isMusic;
		slider.startX = -4;
		slider.endX = 4;
		// Build.uiCamera is the camera set by UiCamera at the top of BuildMain, so this helper has
		// to run after it.
		slider.mainCam = Build.uiCamera;
		// The bar is a sibling under the same parent, not a child of the slider.
		slider.bar = Build.Rend(name + "Bar", parent).transform;
	}

	static GameObject BuildStore(Transform ui, MenuController menu, Camera cam)
	{
		var store = Build.Obj("StorePage", ui, false);
		var page = store.AddComponent<StorePage>();
		Build.Text("StoreText", store.transform, "unlock the full game: no ads");
		Build.Button("BackAction", store, store.transform);
		// The restore button is a Touchable with RestoreButton, not a ButtonWithSound, so its
		// target and action are set here by hand.
		var restore = Build.Touchable("RestoreAction", store.transform);
		var restoreButton = restore.AddComponent<RestoreButton>();
		restoreButton.target = store;
		restoreButton.action = "RestoreAction";

		// The unlock slider takes the lowest slider row, y = 3.3, below the volume sliders, and
		// reports to the StorePage through control.
		var unlocker = Build.Slider("UnlockSlider", store.transform, 3.3f).AddComponent<StoreUnlocker>();
		unlocker.mainCam = cam;
		unlocker.startX = -4;
		unlocker.endX = 4;
		unlocker.control = page;
		return store;
	}

	static CarSelectPane BuildCarSelect(Transform ui)
	{
		var go = Build.Obj("CarSelectPane", ui, false);
		var pane = go.AddComponent<CarSelectPane>();
		// The car's index in this list is also cast to CarModel for its Car component, the same
		// cast RaceScenes uses for the car prefabs.
		string[] names = { "blaze", "bullet", "r18", "sunstorm", "tsunami", "vice" };
		pane.carDetails = new CarDetails[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			var carGo = Build.Obj("Car" + names[i], go.transform);
			var details = carGo.AddComponent<CarDetails>();
			details.model = Build.Rend("Model", carGo.transform, false).gameObject;
			details.mat = Build.Mat();
			details.skins = Build.Textures(4);
			details.carName = names[i];
			// The stats follow from the index: blaze (i = 0) gets speed 0.5, accel 0.9, handling
			// 0.4; vice (i = 5) gets speed 1.0, accel 0.4, and handling 0.8, since handling cycles
			// through 0.4, 0.6 and 0.8 with i % 3.
			details.speedStat = 0.5f + i * 0.1f;
			details.accelStat = 0.9f - i * 0.1f;
			details.handlingStat = 0.4f + (i % 3) * 0.2f;
			carGo.AddComponent<Car>().type = (CarModel)i;
			pane.carDetails[i] = details;
		}
		pane.carNameDisplay = Build.Text("CarName", go.transform);
		pane.carStatsDisplay = Build.Obj("CarStats", go.transform).AddComponent<CarStatsDisplay>();
		pane.carStatsDisplay.speedBar = Build.Rend("SpeedBar", go.transform).gameObject.AddComponent<MeshBar>();
		pane.carStatsDisplay.accelBar = Build.Rend("AccelBar", go.transform).gameObject.AddComponent<MeshBar>();
		pane.carStatsDisplay.handlingBar = Build.Rend("HandlingBar", go.transform).gameObject.AddComponent<MeshBar>();
		pane.skinButtonSelectedMat = Build.Mat();
		pane.skinButtonUnselectedMat = Build.Mat();
		pane.skinButtonRenderers = new Renderer[4];
		// Four skin buttons match the four textures each car gets; skinNum is the button's index,
		// and its renderer is kept at the same index for the selected and unselected materials.
		for (int i = 0; i < 4; i++)
		{
			var skin = Build.Touchable("Skin" + i, go.transform).AddComponent<CarSkinButton>();
			skin.control = pane;
			skin.skinNum = i;
			pane.skinButtonRenderers[i] = skin.renderer;
		}
		foreach (var action in new[] { "CarLeftAction", "CarRightAction", "SetNextSkinAction", "BackAction" })
			Build.Button(action, go, go.transform);
		pane.selectButton = Build.Button("SelectAction", go, go.transform);
		pane.unlockButton = Build.Button("UnlockAction", go, go.transform);
		return pane;
	}

	static TrackSelectPane BuildTrackSelect(Transform ui)
	{
		var go = Build.Obj("TrackSelectPane", ui, false);
		var pane = go.AddComponent<TrackSelectPane>();
		pane.trackNameDisplay = Build.Text("TrackName", go.transform);
		pane.buttonSelectedMat = Build.Mat();
		pane.buttonUnselectedMat = Build.Mat();
		pane.trackOverview = Build.Rend("TrackOverview", go.transform);

		// Each entry is display name, track, reverse flag and extra parameter; the reverse
		// variants share the track of their forward one, for example "aznom" is Monza with
		// isReverse true, and the desert entries carry 1, 2, 3 and 0.
		var tracks = new[] {
			("monza", TrackInfo.Track.Monza, false, 0), ("aznom", TrackInfo.Track.Monza, true, 0),
			("canyon", TrackInfo.Track.Canyon, false, 0), ("ravine", TrackInfo.Track.Canyon, true, 0),
			("country", TrackInfo.Track.Country, false, 0), ("highway", TrackInfo.Track.Country, true, 0),
			("desert 1", TrackInfo.Track.Desert, false, 1), ("desert 2", TrackInfo.Track.Desert, false, 2),
			("desert 3", TrackInfo.Track.Desert, false, 3), ("desert ?", TrackInfo.Track.Desert, false, 0) };
		pane.tracks = new TrackSelectInfo[tracks.Length];
		pane.buttonRenderers = new Renderer[tracks.Length];
		for (int i = 0; i < tracks.Length; i++)
		{
			var button = Build.Touchable("Track" + i, go.transform);
			var info = button.AddComponent<TrackSelectInfo>();
			(info.displayName, info.track, info.isReverse, info.additionalParam) = tracks[i];
			info.overviewMat = Build.Mat();
			var select = button.AddComponent<TrackSelectButton>();
			select.control = pane;
			select.trackNum = i;
			pane.tracks[i] = info;
			// tracks, buttonRenderers and trackNum all use the same index i, so a button's number
			// selects both its info and its renderer.
			pane.buttonRenderers[i] = button.renderer;
		}
		foreach (var action in new[] { "TrackLeftAction", "TrackRightAction", "BackAction" })
			Build.Button(action, go, go.transform);
		pane.raceButton = Build.Button("RaceAction", go, go.transform);
		pane.unlockButton = Build.Button("UnlockAction", go, go.transform);
		return pane;
	}
}
