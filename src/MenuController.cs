using UnityEngine;

/// <summary>
/// MenuController.cs: Controls the menu.
/// </summary>
public class MenuController : MonoBehaviour, IEscapeBackable
{
	
	/*******************************************
	* VARIABLES                                *
	*******************************************/
	public static MenuController instance;
	
	// Pages/panes
	public GameObject optionsPage;			// The page/pane for the options...options
	public GameObject creditsPage;			// The page/pane for credits
	public GameObject storePage;			// The page/pane for unlocking the full version
	public GameObject unlockButton;			// The button to show the unlock page/pane
	public GameObject exitOverlay;			// The overlay popup for confirming exiting the app
	public Pane mainPane;					// The pane for the main menu page
	public CarSelectPane carSelectPane;		// The pane for the car select
	public TrackSelectPane trackSelectPane;	// The pane for the track select
	
	private Pane currentPane;				// The current page/pane shown on screen
	
	// Popups
	public GameObject gcDeniedPopup;		// The popup letting the user knows game center needs activation in order to work
	public GameObject noNetPopup;			// The popup letting the user know they need the internet to start the game
	public PopupControls controlsPopup;		// The popup for choosing between phone controls modes
	public PopupGPS gpsPopup;				// The popup for informing the user of the privacy policy for GPS
	
	/*******************************************
	* FUNCTIONS - Control                      *
	*******************************************/
	// Perform initializations
	private void Awake()
	{
		instance = this;
		
		Global.Init();
		carSelectPane.Init();
		Application.targetFrameRate = 30;	// Limit the frames per second for less jumpiness
		
		// Set the current menu
		currentPane = mainPane;
		
		// Register for escape button notifications
		EscapeButtonHandler.Register(this);
		ListenForEvents();
		
		gpsPopup.Init();
		AdManager.EnteredMenu(!RatingManager.TryShowing());
		GPSAndroid.ShowPlusOne();
		
		if (!currentPane.IsActive())
		{
			mainPane.Toggle(true);
		}
	}
	
	// Perform on-load initializations
	private void Start()
	{
		unlockButton.SetActive(!PlayerData.premiumVersion);
		Global.LateInit();
		
		AnalyticsManager.EnteredMenu();
		
		AudioControl.instance.StartMusic();
	}

	// Unregister for escape button notifications
	private void OnDestroy()
	{
		EscapeButtonHandler.Deregister(this);
		UnlistenFromEvents();
	}
	
	private void InitGameServicesIfAdFailed()
	{
		if (AdManager.hasFailedCachingInterstitial && !AdManager.isShowingInterstitial)
		{
			GameServices.Init();
		}
	}
	
	/*******************************************
 	* FUNCTIONS - Pane control                 *
 	*******************************************/
 	// Perform the necessary steps for the pane change
 	private void SwitchToPane(Pane nextPane)
	{
		currentPane.Toggle(false);
		nextPane.Toggle(true);
		currentPane = nextPane;
	}
	
	// The controls have been chosen, start a race
	public void ControlsChosen()
	{
		// If the user hasn't played enough races yet, throw them into a training race
 		if (PlayerData.trainingRaces > 0)
		{
			Global.raceData = new RaceData(new CarInfo(CarModel.Tsunami, 1), 0);
			Global.raceData.trackInfo = new TrackInfo(TrackInfo.Track.Monza, false, true);
			StartLoadingGame();
		}
		else
		{
			SwitchToCarSelect();
		}
	}
 	
 	// The controls popup has been cancelled
 	public void ControlsCancelled()
 	{
 		controlsPopup.Toggle(false);
 		AnalyticsManager.ReportEvent("Main");
 	}

	// Switch to the Car Select pane
	public void SwitchToCarSelect()
	{
		if (controlsPopup.IsActive())
		{
			controlsPopup.Toggle(false);
		}
		SwitchToPane(carSelectPane);
		AnalyticsManager.ReportEvent("Car Select");
	}

	// Back button for the Car Select page -> go back to Main
	public void BackFromCarSelect()
	{
		SwitchToPane(mainPane);
		AnalyticsManager.ReportEvent("Main");
	}
	
	// Continue button for the Car Select page -> onward to Track Select
	public void ContinueFromCarSelect()
	{
		SwitchToPane(trackSelectPane);
		AnalyticsManager.ReportEvent("Track Select");
	}

	// Back button for the Track Select page -> go back to Car Select
	public void BackFromTrackSelect()
	{
		SwitchToPane(carSelectPane);
		AnalyticsManager.ReportEvent("Car Select");
	}
	
	// Continue button for the Track Select page -> run the race
	public void ContinueFromTrackSelect()
	{
		if (!Device.IsConnected())
		{
			if (PopupNoNet.hasBeenIgnored)
			{
				StartLoadingGame();
			}
			else
			{
				noNetPopup.SetActive(true);
			}
		}
		else
		{
			StartLoadingGame();
		}
	}
	
	// Fade out, then transition to the game itself
	private void StartLoadingGame()
	{
		AnalyticsManager.WillEnterGame();
		
		AudioControl.instance.StopMusic();
		AdManager.GameWillStart();
		GPSAndroid.HidePlusOne();
		
		LoadingOverlay.FadeIn(LoadGame);
	}

	// Actually load the game
	private void LoadGame()
	{
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		Application.LoadLevelAsync(Global.raceData.trackInfo.GetTrackLevelName());
	}
	
	/*******************************************
 	* FUNCTIONS - Store control                *
 	*******************************************/
	// Show the store screen
	public void ShowStore()
	{
		storePage.SetActive(true);
		AnalyticsManager.ReportEvent("Store");
	}
	
	// Store was closed
	public void StoreHidden()
	{
		// Send a general page view based on which page is currently active
		if (mainPane.IsActive())
		{
			AnalyticsManager.ReportEvent("Main");
		}
		else if (carSelectPane.IsActive())
		{
			AnalyticsManager.ReportEvent("Car Select");
		}
		else if (trackSelectPane.IsActive())
		{
			AnalyticsManager.ReportEvent("Track Select");
		}
	}
	
	private void RefreshLockButton()
	{
		unlockButton.SetActive(!PlayerData.premiumVersion);
	}
	
	/*******************************************
 	* FUNCTIONS - Menu button handlers         *
 	*******************************************/
 	// Start the game
	private void PlayAction()
	{
		// Check if the user actually needs to select controls
		if (Application.platform == RuntimePlatform.OSXEditor || SystemInfo.supportsGyroscope || SystemInfo.supportsAccelerometer)
		{
			controlsPopup.Toggle(true);
			AnalyticsManager.ReportEvent("Controls Select");
		}
		else
		{
			// Doesn't need to select between controls; go to car select
			SwitchToCarSelect();
		}
	}
	
	// Toggles the state of the options page.
	private void OptionsAction()
	{
		optionsPage.SetActive(!optionsPage.activeSelf);
		
		if (!optionsPage.activeSelf)	// Save if hiding
		{
			Options.Save();
			AnalyticsManager.ReportEvent("Main");
		}
		else
		{
			AnalyticsManager.ReportEvent("Options");
		}
	}
	
	// Toggles the state of the credits page
	private void CreditsAction()
	{
		creditsPage.SetActive(!creditsPage.activeSelf);
		
		if (creditsPage.activeSelf)	// Credits page is showing
		{
			AdManager.EnteredShop();	// Remove the banner
			AnalyticsManager.ReportEvent("Credits");
		}
		else
		{
			AdManager.LeftShop();	// Show the banner again
			AnalyticsManager.ReportEvent("Main");
		}
	}
	
	// Shows the leaderboards
	private void RankingAction()
	{
		if (GameServices.IsPlayerAuthenticated())
		{
			GameServices.ShowLeaderboards();
		}
		else
		{
			GameServicesNotAuthd();
		}
	}
	
	// Shows the achievements
	private void AchievsAction()
	{
		if (GameServices.IsPlayerAuthenticated())
		{
			GameServices.ShowAchievements();
		}
		else
		{
			GameServicesNotAuthd();
		}
	}
	
	private void GameServicesNotAuthd()
	{
		GameServices.AuthenticatePlayer();
	}
	
	private void UnlockAction()
	{
		ShowStore();
	}
	
	private void ListenForEvents()
	{
		PlayerData.PremiumUnlockedEvent += RefreshLockButton;
	}
	
	private void UnlistenFromEvents()
	{
		PlayerData.PremiumUnlockedEvent -= RefreshLockButton;
	}
	
	private void ConfirmExitAction()
	{
		Application.Quit();
	}
	
	private void CancelExitAction()
	{
		exitOverlay.SetActive(false);
	}

	public void EscapeButtonAction()
	{
		if (creditsPage.activeSelf)
		{
			CreditsAction();
		}
		else if (optionsPage.activeSelf)
		{
			OptionsAction();
		}
		else
		{
			exitOverlay.SetActive(!exitOverlay.activeSelf);
		}
	}
}
