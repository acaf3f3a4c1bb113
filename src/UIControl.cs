/*
 * Runs the in-race HUD and menu buttons, turning clicks and the Escape key into calls on the
 * GameController passed to Init. Init must run first, because it sets the static instance and the
 * controller that every action uses. Race events from outside (SetForRaceStarted,
 * SetForPlayerFinished) switch which displays and actions are live.
 */
using UnityEngine;

public class UIControl : MonoBehaviour, IEscapeBackable {

	public static UIControl instance;
	GameController control;

	public Countdown countdown;
	public TextMesh lapDisplay, bestLapDisplay, timeDisplay, placeDisplay;
	public SpeedDisplay speedDisplay;
	public GameObject[] buttonsToHideWithSettings;
	public RaceFinishedOverlay raceFinishedOverlay;

	bool resetAvailable;
	public WrongWayDisplay wrongWayDisplay;
	public GameObject exitOverlay;

	public GameObject ingameHelp;
	public FirstTimeHelp firstTimeHelp;
	public GameObject tutorialLabels;
	int tutorialBlinkedTimes;
	bool isTutorial;

	public void Init( GameController control )
	{
		instance = this;
		this.control = control;

		countdown.Init();
		firstTimeHelp.Init();

		// Any remaining training races mark this as a tutorial run: lap displays are hidden and
		// race-again returns to the main menu.
		if ( PlayerData.trainingRaces > 0 )
		{
			isTutorial = true;
			raceFinishedOverlay.SetForTutorial();
			BlinkTutorial();
			lapDisplay.gameObject.SetActive( false );
			bestLapDisplay.gameObject.SetActive( false );
		}
	}

	public void BlinkTutorial()
	{
		// The post-increment lets counts 0 to 5 toggle the labels, six toggles in all; the seventh
		// call leaves them shown.
		if ( tutorialBlinkedTimes++ < 6 )
		{
			tutorialLabels.SetActive( !tutorialLabels.activeSelf );
			this.Invoke( BlinkTutorial, 1 );
		}
		else
			tutorialLabels.SetActive( true );
	}

	public void PlayCountdown()
	{
		countdown.Play();
	}

	public void SetForRaceStarted()
	{
		resetAvailable = true;

		// Position is only shown when more than one car races.
		if ( Global.raceData.carInfos.Length > 1 )
			this.Invoke( ShowPosition, 5 );
	}

	void ShowPosition()
	{
		placeDisplay.gameObject.SetActive( true );
	}

	public void SetForPlayerFinished()
	{
		raceFinishedOverlay.Toggle( true );
		placeDisplay.gameObject.SetActive( false );
		timeDisplay.gameObject.SetActive( false );
	}

	void MenuAction()
	{
		exitOverlay.SetActive( true );
	}

	void CancelExitAction()
	{
		exitOverlay.SetActive( false );
	}

	void ConfirmExitAction()
	{
		control.QuitToMain();
	}

	void RaceAgainAction()
	{
		if ( !isTutorial )
			control.RestartGame();
		else
			control.QuitToMain();
	}

	void SettingsAction()
	{
		control.ToggleSettings();

		// Flips each button rather than setting it, so two calls restore the original states.
		foreach ( GameObject go in buttonsToHideWithSettings )
			go.SetActive( !go.activeSelf );
	}

	void AuxCamAction()
	{
		control.ToggleAuxCam();
	}

	void StopRecordingAction()
	{
		control.StopRecording();
	}

	void ResetCarAction()
	{
		// Reset stays locked until the race starts, then for one second after each use.
		if ( resetAvailable )
		{
			control.ResetPlayerCar();
			resetAvailable = false;
			this.Invoke( MakeResetAvailable, 1 );
		}
	}

	void MakeResetAvailable()
	{
		resetAvailable = true;
	}

	void BackToMenuAction()
	{
		control.QuitToMain();
	}

	void HelpAction()
	{
		ingameHelp.SetActive( !ingameHelp.activeSelf );
	}

	void OnEnable()
	{
		EscapeButtonHandler.Register( this );
	}

	void OnDisable()
	{
		EscapeButtonHandler.Deregister( this );
	}

	public void EscapeButtonAction()
	{
		// A visible finished-race overlay takes priority; otherwise Escape opens or closes the
		// exit overlay.
		if ( raceFinishedOverlay.gameObject.activeSelf )
			BackToMenuAction();
		else
		{
			if ( exitOverlay.activeSelf )
				CancelExitAction();
			else
				MenuAction();
		}
	}
}
