using System;
using UnityEngine;

/// <summary>
/// TrackSelectPane.cs
/// Controls the track selection screen.
/// </summary>
public class TrackSelectPane : Pane, IEscapeBackable
{
	/*******************************************
	* VARIABLES                                *
	*******************************************/
	// UI
	public TextMesh trackNameDisplay;		// Display for the selected track's name
	public Renderer[] buttonRenderers;		// An array of renderers so their materials can change upon selection
	public Renderer currentButtonRenderer;	// The current renderer (which is the same as buttonRenderers[selectedTrackNum]
	public Material buttonSelectedMat;		// What the button should look like when selected
	public Material buttonUnselectedMat;	// What the button should look like when unselected
	
	private int selectedTrackNum;			// The currently selected track as well as its info
	private int trackCount;					// The total number of available tracks
	private bool isReverse;

	// Stuff for the Track Overview pane
	public Renderer trackOverview;			// The renderer for the track overview pane
	
	// Stuff for the buy block
	public GameObject raceButton;			// The button to let the user start a race
	public GameObject unlockButton;			// The button to prompt the user to unlock
	
	private bool isLoading = false;
	
	public TrackSelectInfo[] tracks;
	
	/*******************************************
	* FUNCTIONS - Control                      *
	*******************************************/
	private void Awake()
	{
		trackCount = tracks.Length;
		SelectTrack(0);
		PlayerData.PremiumUnlockedEvent += RefreshLockStatus;
	}
	
	private void OnDestroy()
	{
		PlayerData.PremiumUnlockedEvent -= RefreshLockStatus;
	}
	
	// Escape button stuff
	private void OnEnable()
	{
		EscapeButtonHandler.Register(this);
	}
	
	private void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}
	
	/*******************************************
	* FUNCTIONS - Interface functionality      *
	*******************************************/
	// Select a Track for racing
	private void SelectTrack(int trackNum)
	{
		selectedTrackNum = trackNum;
		
		// Unselect the previous track
		if (currentButtonRenderer != null)
		{
			currentButtonRenderer.material = buttonUnselectedMat;
		}
		
		// Select the current track
		currentButtonRenderer = buttonRenderers[selectedTrackNum];
		currentButtonRenderer.material = buttonSelectedMat;
		trackNameDisplay.text = tracks[selectedTrackNum].displayName;
		trackOverview.material = tracks[selectedTrackNum].overviewMat;
		
		// Update the unlock information
		RefreshLockStatus();
	}
	
	/*******************************************
	* FUNCTIONS - Button actions               *
	*******************************************/
	// Player clicked a track button
	public void TrackSelectAction(int trackNum)
	{
		SelectTrack(trackNum);
	}
	
	// Player wants to start the game, use the selected track
	private void RaceAction()
	{
		// Set the track in the raceData
		TrackSelectInfo trackInfo = tracks[selectedTrackNum];
		Global.raceData.trackInfo = new TrackInfo(trackInfo.track, trackInfo.isReverse, true);
		Global.raceData.trackInfo.additionalParam = trackInfo.additionalParam;
		
		// If the user hasn't played enough races yet, throw them into a training race
 		if (PlayerData.trainingRaces > 0)
		{
			Global.raceData.trackInfo.lapOverride = 1;
			Global.raceData.EqualizeOpponents();
		}
		
		if (trackInfo.track == TrackInfo.Track.Desert)
		{
			Array.Resize(ref Global.raceData.carInfos, 1);
		}
		
		isLoading = true;
		MenuController.instance.ContinueFromTrackSelect();
	}
	
	private void BackAction()
	{
		MenuController.instance.BackFromTrackSelect();
	}
	
	private void RefreshLockStatus()
	{
		// Check if the track is unlocked
		if (PlayerData.IsTrackUnlocked(selectedTrackNum))
		{
			// Show the race button
			raceButton.SetActive(true);
			unlockButton.SetActive(false);
		}
		else	// Track is not unlocked
		{
			// Show the unlock buttton that opens the store
			unlockButton.SetActive(true);
			raceButton.SetActive(false);
		}
	}
	
	private void TrackLeftAction()
	{
		int newVal = selectedTrackNum - 1;
		if (newVal < 0)
		{
			newVal = trackCount - 1;
		}
		SelectTrack(newVal);
	}
	
	private void TrackRightAction()
	{
		int newVal = selectedTrackNum + 1;
		if (newVal > trackCount-1)
		{
			newVal = 0;
		}
		SelectTrack(newVal);
	}
	
	/*******************************************
 	* FUNCTIONS - ESCAPE button stuff          *
 	*******************************************/
 	 // Called when the user hits the escape button
	public void EscapeButtonAction()
	{
		if (!isLoading)
		{
			BackAction();
		}
	}
}
