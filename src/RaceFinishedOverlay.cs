/*
 * Results screen with up to four place rows. Awake hides the rows beyond the number of cars in the
 * race. SetFinished fills one row per car by place index. SwapTimesAction switches every visible
 * row and the heading between total time and best lap time.
 */
using UnityEngine;

public class RaceFinishedOverlay : MonoBehaviour
{
	public TextMesh timeLabel;
	public RaceFinishedPlace[] places;
	private int placeCount;
	
	public TextMesh raceAgainLabel;
	
	public GameObject backButton;
	public GameObject backLabel;
	private bool showingTotalTimes = true;
	
	void Awake()
	{
		placeCount = Global.raceData.carInfos.Length;
		// Assumes the places array has four rows. With two cars, rows 2 and 3 are hidden.
		for( int ii = placeCount; ii < 4; ii++ )
			places[ ii ].Hide();
		
		timeLabel.text = "time";
	}
	
	public void SetForTutorial()
	{
		raceAgainLabel.text = "continue";
		backButton.SetActive( false );
		backLabel.SetActive( false );
	}
	
	public void SetFinished( int place, string name, bool isPlayer, string totalTime, string bestLapTime )
	{
		// place is a 0-based row index. Names are cut with ShortenTo(18) so they fit the row.
		places[ place ].Set( name.ShortenTo( 18 ), isPlayer, totalTime, bestLapTime );
	}
	
	private void SwapTimesAction()
	{
		showingTotalTimes = !showingTotalTimes;
		// showingTotalTimes starts true, so the first swap shows "best lap time". Until then the
		// heading reads "time".
		timeLabel.text = showingTotalTimes? "total time" : "best lap time";
		
		for( int ii = 0; ii < placeCount; ii++ )
			places[ ii ].SwapDisplays();
	}

	public void Toggle( bool enable )
	{ gameObject.SetActive( enable ); }
}
