/*
 * One row of the results screen. It stores both time strings, shows one at a time, and tints its
 * underlay with playerColor when the row is the player's.
 */
using UnityEngine;

public class RaceFinishedPlace : MonoBehaviour
{
	public TextMesh nameDisplay;
	public TextMesh timeDisplay;
	public Renderer underlay;
	
	public Color playerColor;
	
	private string totalTime, bestLapTime, playerName;
	private bool isSet;
	private bool showingTotal = true;

	public void Set( string name, bool isPlayer, string totalTime, string bestLapTime )
	{
		this.totalTime = totalTime;
		this.bestLapTime = bestLapTime;
		underlay.material.color = isPlayer? playerColor : Color.white;
		nameDisplay.text = name;
		isSet = true;
		RefreshDisplay();
	}
	
	public void RefreshDisplay()
	{
		// SwapDisplays can run on a row that never got data, so the guard keeps it from writing
		// unset strings.
		if( !isSet ) return;
	
		if( showingTotal )
			timeDisplay.text = totalTime;
		else
			timeDisplay.text = bestLapTime;
	}
	
	public void SwapDisplays()
	{ showingTotal = !showingTotal; RefreshDisplay(); }
	
	public void Hide()
	{ gameObject.SetActive( false ); }
}
