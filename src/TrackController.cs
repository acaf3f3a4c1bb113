/*
 * Tracks race progress. TrackCheckpoint.PassedEvent drives checkpoint order, laps, lap times and
 * race finish. Each frame, every car is followed along an ordered ring of buoys to compute live
 * placings. Init must run first: it links the UI, numbers the checkpoints, subscribes to the event
 * and picks the start buoy. SetupCars must run before Update, which indexes the per-car arrays it
 * creates. Subclasses change behaviour by overriding checkpoint setup, toggling, displays and
 * wrong-way handling.
 */
using System;
using UnityEngine;

public class TrackController : MonoBehaviour
{
	public static TrackController instance;
	
	private GameController control;// main ctrl
	public bool isReverse;
	
	public int lapCount;// nb laps
	public int checkpointCount;// checkpoints/lap
	public TrackCheckpoint[] checkpoints;
	public Transform[] startLocations;
	public Transform recorderStartLocation;

	/// <summary>
	/// Index 0 is the player throughout: only that car updates the lap, best-lap and position
	/// displays or triggers wrong-way warnings.
	/// </summary>
	public PlayerProgress[] playerProgresses;// progress (lap, position, debug)
#region Display
	protected TextMesh lapDisplay;
	private TextMesh bestLapTimeDisplay;
	private TextMesh positionDisplay;
#endregion
	
	public Transform[] buoys;// outside track, also determines positioning
	public Transform[] carsPositions;// in beginning to init
	/// <summary>
	/// For each car, the index of the buoy it is currently nearest, moved one step at a time by
	/// UpdatePositions.
	/// </summary>
	public int[] carsBuoys;
	/// <summary>
	/// A car counts as ahead in ranking only once it has reached startBuoy.
	/// </summary>
	public bool[] passedStart;
	public int startBuoy;
	protected bool positionUpdateEnabled; // only two-lane tracks can cope w/ this
	
	private int lastDisplayedPlayerPosition = -1;


	/// <summary>
	/// Per-car race state. lapTimes is indexed by the lap number at the moment that lap is
	/// finished.
	/// </summary>
	[Serializable]
	public class PlayerProgress
	{
		public int currentLap;
		public float[] lapTimes;
		public float lastLapTime;
		public bool finished;
		public int currentPosition = 1;
		public int currentCheckpointNum = -1;
		public int lastPassedCheckpointNum = -1;
		public float bestLapTime = -1;

		public PlayerProgress()
		{ lapTimes = new float[3]; }// assume 3 laps to be safe
		
		public PlayerProgress( int lapCount )
		{ lapTimes = new float[lapCount]; }
		
		public float GetTotalTime()
		{
			float result = 0;
			for( int ii = 0; ii < lapTimes.Length; ii++ ) result += lapTimes[ ii ];
			return result;
		}
	}

	void Awake()
	{
		// Physics bodies under the track start asleep.
		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
		foreach ( Rigidbody body in bodies )
			body.Sleep();
	}
	
	public virtual void Init( GameController control, int lapOverride = -1 )
	{
		// The static instance points to the most recently initialised controller.
		instance = this;
		
		this.control = control;
		
		if( lapOverride != -1 )
			lapCount = lapOverride;
		
		// UI part
		lapDisplay = UIControl.instance.lapDisplay;
		bestLapTimeDisplay = UIControl.instance.bestLapDisplay;
		bestLapTimeDisplay.gameObject.SetActive( false );
		positionDisplay = UIControl.instance.placeDisplay;
		positionDisplay.gameObject.SetActive( false );
		// END UI part
		
		SetupCheckpoints();
		// The event is static, so OnDestroy unsubscribes to keep a destroyed controller from being
		// called.
		TrackCheckpoint.PassedEvent += CheckpointPassed;
		
		TrackInfo ti = Global.raceData.trackInfo;
		// Track-specific start buoys and direction apply only when the inspector leaves startBuoy
		// at 0. Country leaves isReverse as it is.
		if( startBuoy == 0 )
		{
			if( ti.track == TrackInfo.Track.Desert )
			{
				startBuoy = 342;
				isReverse = ti.reversed;
			}
			else if( ti.track == TrackInfo.Track.Canyon )
			{
				startBuoy = 243;
				isReverse = !ti.reversed;
			}
			else if( ti.track == TrackInfo.Track.Country )
			{
				if( ti.reversed )
					startBuoy = 355;
				else
					startBuoy = 427;
			}
		}
		
		// if there are too few buoys they're most probably in weird places
		// so we just don't compute anything with them at all
		positionUpdateEnabled = ( buoys.Length > 15 );// I think this is enough for 2-lane tracks

		UpdateLapDisplayForPlayer( 0 );
	}
	
	void Update()
	{
		UpdatePositions();
		UpdatePositionDisplayForPlayer( playerProgresses[ 0 ].currentPosition );
	}
	
	void OnDestroy()
	{ TrackCheckpoint.PassedEvent -= CheckpointPassed; }

	protected virtual void SetupCheckpoints()
	{
		for( int ii = 0; ii < checkpoints.Length; ii++ )
			checkpoints[ ii ].num = ii;
		
		// A value of -1 means one checkpoint per array entry. Subclasses can set it beforehand to
		// keep their own count.
		if( checkpointCount == -1 )
			checkpointCount = checkpoints.Length;
		
		// first one gets enabled on beginning
		checkpoints[ 0 ].ToggleActive( true );
	}

	public virtual void SetupCars( Car[] cars )
	{
		playerProgresses = new PlayerProgress[ cars.Length ];
		carsPositions = new Transform[ cars.Length ];
		carsBuoys = new int[ cars.Length ];
		passedStart = new bool[ cars.Length ];
		
		for( int ii = 0; ii < cars.Length; ii++ )
		{
			playerProgresses[ ii ] = new PlayerProgress( lapCount );
			// Each car is placed at startLocations with the same index, so there must be at least
			// as many start locations as cars.
			cars[ ii ].transform.CopyPosRotFrom( startLocations[ ii ] );
			carsPositions[ ii ] = cars[ ii ].transform;
			carsBuoys[ ii ] = startBuoy;// set to beginning before the update
			passedStart[ ii ] = false;
		}
	}
	
	private void UpdatePositions()
	{
		if( !positionUpdateEnabled ) return;

		// Walks each car's buoy index one step forward or back when a neighbouring buoy is closer
		// than the current one. Index 0 and the last index wrap into each other. Squared distances
		// are compared, which gives the same order without square roots.
		for( int ii = 0; ii < carsPositions.Length; ii++ )
		{
			float distToPrev;
			Vector3 position = carsPositions[ ii ].position;
			if( carsBuoys[ ii ] > 0 )
				distToPrev = ( buoys[ carsBuoys[ ii ] - 1 ].position - position ).sqrMagnitude;
			else
				distToPrev = ( buoys[ buoys.Length - 1 ].position - position ).sqrMagnitude;
			
			float distToCurrent = ( buoys[ carsBuoys[ ii ] ].position - position ).sqrMagnitude;
			
			float distToNext;
			if( carsBuoys[ ii ] < buoys.Length - 1 )
				distToNext = ( buoys[ carsBuoys[ ii ] + 1 ].position - position ).sqrMagnitude;
			else
				distToNext = ( buoys[ 0 ].position - position ).sqrMagnitude;
				
			if( distToNext < distToCurrent )
			{
				if( carsBuoys[ ii ] < buoys.Length - 1 )
					carsBuoys[ ii ]++;
				else
					carsBuoys[ ii ] = 0;
			}
			if( distToPrev < distToCurrent )
			{
				if( carsBuoys[ ii ] > 0 )
					carsBuoys[ ii ]--;
				else
					carsBuoys[ ii ] = buoys.Length - 1;
			}
			
			playerProgresses[ ii ].currentPosition = CalcPosition( ii );
			
			// passedStart becomes true only once the car's buoy index reaches startBuoy, and it
			// never resets.
			if( !passedStart[ ii ] && carsBuoys[ ii ] == startBuoy )
					passedStart[ ii ] = true;
		}
	}

	/// <summary>
	/// Place is 1 plus the number of cars judged ahead. Cars count as ahead if they are on a later
	/// lap or finished. On the same lap they count if their buoy lies further along the direction
	/// of travel relative to startBuoy and they have passed start. A car on the same buoy counts
	/// when it is relatively closer to the next buoy.
	/// </summary>
	private int CalcPosition( int carID )
	{
		int nb = 1;
			
		for( int ii = 0; ii < carsPositions.Length; ii++ )
		{
			if( playerProgresses[ ii ].currentLap > playerProgresses[ carID ].currentLap || playerProgresses[ ii ].finished || // diff lap or 1st
			    (
			    	playerProgresses[ ii ].currentLap == playerProgresses[ carID ].currentLap && (
			   //		isReverse			 before start
			    		( isReverse && carsBuoys[ carID ] < startBuoy && ( carsBuoys[ ii ] < carsBuoys[ carID ] || carsBuoys[ ii ] > startBuoy ) ) ||
			   //		isReverse			 after start 	   between both buoys
			    		( isReverse && carsBuoys[ carID ] > startBuoy && carsBuoys[ ii ] < carsBuoys[ carID ] && carsBuoys[ ii ] > startBuoy ) ||
			   //		  !isReverse		 before start 	   between both buoys
			    		( !isReverse && carsBuoys[ carID ] < startBuoy && carsBuoys[ ii ] > carsBuoys[ carID ] && carsBuoys[ ii ] < startBuoy ) ||
			   //		!isReverse		 after start 	   gr than superbuoy || lt than subbuoy
			    		( !isReverse && carsBuoys[ carID ] > startBuoy && ( carsBuoys[ ii ] > carsBuoys[ carID ] || carsBuoys[ ii ] < startBuoy ) )
			    	) && passedStart[ ii ]
			    )
			  )
			{ nb++; }

			else if( carsBuoys[ ii ] == carsBuoys[ carID ] && ii != carID && passedStart[ ii ] )
			{
				Vector3 carPosition = carsPositions[ carID ].position;
				Vector3 carPosition2 = carsPositions[ ii ].position;
				float carPositionToNextBuoy;
				if( carsBuoys[ carID ] < buoys.Length - 1 )
					carPositionToNextBuoy = ( buoys[ carsBuoys[ carID ] + 1 ].position - carPosition ).sqrMagnitude;
				else
					carPositionToNextBuoy = ( buoys[ 0 ].position - carPosition ).sqrMagnitude;
				
				float carPosition2ToNextBuoy;
				if( carsBuoys[ ii ] < buoys.Length - 1 )
					carPosition2ToNextBuoy = ( buoys[ carsBuoys[ ii ] + 1 ].position - carPosition2 ).sqrMagnitude;
				else
					carPosition2ToNextBuoy = ( buoys[ 0 ].position - carPosition2 ).sqrMagnitude;
				
				float carPositionToPrevBuoy;
				if( carsBuoys[ carID ] > 0 )
					carPositionToPrevBuoy = ( buoys[ carsBuoys[ carID ] - 1 ].position - carPosition ).sqrMagnitude;
				else
					carPositionToPrevBuoy = ( buoys[ buoys.Length - 1 ].position - carPosition ).sqrMagnitude;
				
				float carPosition2ToPrevBuoy;
				if( carsBuoys[ ii ] > 0 )
					carPosition2ToPrevBuoy = ( buoys[ carsBuoys[ ii ] - 1 ].position - carPosition2 ).sqrMagnitude;
				else
					carPosition2ToPrevBuoy = ( buoys[ buoys.Length - 1 ].position - carPosition2 ).sqrMagnitude;
				
				// Ratios make the test independent of buoy spacing. Going forward, a next/prev
				// ratio of 4 means the car is farther from the next buoy than a rival with a ratio
				// of 1, so the rival counts as ahead.
				if( ( isReverse && carPositionToPrevBuoy / carPositionToNextBuoy > carPosition2ToPrevBuoy / carPosition2ToNextBuoy ) ||
					( !isReverse && carPositionToNextBuoy / carPositionToPrevBuoy > carPosition2ToNextBuoy / carPosition2ToPrevBuoy )
				)
				{
					nb++;
				}
			}
		}
		
		return nb;
	}

	public void CheckpointPassed( int carID, int checkpointNum )
	{
		PlayerProgress progress = playerProgresses[ carID ];
		
		// Accepts the next checkpoint in order, or checkpoint 0 right after checkpointCount-1 on
		// tracks where the lap closes at the start.
		if(
			checkpointNum == progress.currentCheckpointNum + 1 ||// standard flow
			( // or last one & preceded by current for 2-lap-routes
				progress.currentCheckpointNum == checkpointCount - 1 &&
				checkpointNum == 0
			)
		)
		{// to next checkpoint
			ToggleCheckpoint( checkpointNum, false );
			// Setting this to checkpointCount resets backward tracking after each correct pass.
			progress.lastPassedCheckpointNum = checkpointCount;// no opposite direction!
			progress.currentCheckpointNum++;
			if( progress.currentCheckpointNum >= checkpointCount )
			{// all checkpoints for current lap -> end for old lap
				LapFinished( carID, progress );
			}
			// The modulo wraps the activation. With 10 checkpoints and currentCheckpointNum at 9,
			// checkpoint 0 is activated next. After LapFinished resets the number to 0, checkpoint
			// 1 is activated.
			ToggleCheckpoint( ( progress.currentCheckpointNum + 1 ) % checkpoints.Length, true );
		}
		// going opposite direction
		else
		{
			if( progress.lastPassedCheckpointNum == -1 )// not started lap
				progress.lastPassedCheckpointNum = checkpointCount;
			
			bool isExpected = false;
			// wrap over beginning
			if( progress.lastPassedCheckpointNum == 0 && checkpointNum == checkpointCount - 1 ||
				// one below previously passed cp
				progress.lastPassedCheckpointNum - 1 == checkpointNum )
			{
				isExpected = true;
			}
			
			progress.lastPassedCheckpointNum = checkpointNum;
			
			if( carID == 0 && isExpected )// player & going backwards
			{
				ShowWrongWay();
			}
		}
	}
	
	protected virtual void ShowWrongWay()
	{ control.PlayerGoesWrongWay(); }
	
	protected virtual void ToggleCheckpoint( int num, bool enable )
	{ checkpoints[ num ].ToggleActive( enable ); }

	private void LapFinished( int carID, PlayerProgress progress )
	{
		// Guards against a finished car crossing the finish again.
		if( progress.finished ) return;// a finished car crossing the finish again
		// The lap time is stored before currentLap increments, so it lands in the slot of the lap
		// just completed.
		CalcLapTime( progress, carID == 0 );
		progress.currentLap++;
		progress.currentCheckpointNum = 0;
		if( progress.currentLap >= lapCount )
		{
			if( !progress.finished )
			{
				progress.finished = true;
				control.RaceFinished( carID );
			}
		}
		else if( carID == 0 ) // only player
		{
			UpdateLapDisplayForPlayer( progress.currentLap );
		}
	}
	
	public float GetBestLapTimeForPlayer( int playerID = 0 ) { return playerProgresses[ playerID ].bestLapTime; }
	public string GetBestLapTimeStringForPlayer( int playerID = 0 ) { return Timer.FormatTime( GetBestLapTimeForPlayer( playerID ) ); }
	
	public float GetTotalTimeForPlayer( int playerID = 0 ) { return playerProgresses[ playerID ].GetTotalTime(); }
	public string GetTotalTimeStringForPlayer( int playerID = 0 ) { return Timer.FormatTime( GetTotalTimeForPlayer( playerID ) ); }

	private void CalcLapTime( PlayerProgress progress, bool isPlayer )
	{
		// lastLapTime starts at 0, so the first lap is measured from Timer time 0.
		float lapTime = Timer.time - progress.lastLapTime;
		progress.lapTimes[ progress.currentLap ] = lapTime;
		progress.lastLapTime = Timer.time;
		
		bool bestLap = true;
		// The lap is best unless an earlier lap was strictly faster, so ties count as best. The
		// loop stops at the first faster lap: with laps of 30 and 28, a 29 is not best.
		for( int ii = 0; ii < progress.currentLap && bestLap; ii++ )// lil optimize, see below
		{
			if( progress.lapTimes[ ii ] < lapTime ) bestLap = false;
		}
		if( bestLap )
		{
			progress.bestLapTime = lapTime;
			
			if( isPlayer ) // only player
				UpdateBestLapTimeDisplayForPlayer( lapTime );
		}
	}
	
	public virtual void UpdateLapDisplayForPlayer( int currentLap )
	{
		lapDisplay.text = "lap " + ( currentLap + 1 ) + "/" + lapCount;
		iTween.ScaleFrom( lapDisplay.gameObject, lapDisplay.transform.localScale * 2.0f, 0.5f );
	}
	
	public void UpdatePositionDisplayForPlayer( int currentPosition )
	{
		// The text is rebuilt only when the place changes, even though Update calls this every
		// frame.
		if( lastDisplayedPlayerPosition != currentPosition )
		{
			positionDisplay.text = currentPosition + "/" + carsPositions.Length;
			lastDisplayedPlayerPosition = currentPosition;
		}
	}
	
	public void UpdateBestLapTimeDisplayForPlayer( float time )
	{
		bestLapTimeDisplay.gameObject.SetActive( true );
		bestLapTimeDisplay.text = "best " + Timer.FormatTime( time );
		iTween.ScaleFrom( bestLapTimeDisplay.gameObject, bestLapTimeDisplay.transform.localScale * 2.0f, 0.5f );
	}
	
	public bool HasPlayerDoneEqualLaps()
	{
		// True when the gap between the player's fastest and slowest stored lap is under 3
		// seconds, including every slot of lapTimes.
		float max = Mathf.Max( playerProgresses[ 0 ].lapTimes );
		float min = Mathf.Min( playerProgresses[ 0 ].lapTimes );
		
		return max - min < 3;
	}
	
	public bool HasPlayerBarelyWon()
	{ return playerProgresses[ 1 ].finished && playerProgresses[ 1 ].GetTotalTime() - playerProgresses[ 0 ].GetTotalTime() < 1; }
	
	public float GetTrackAngleForPlayer()
	{ return buoys[ carsBuoys[ 0 ] ].eulerAngles.y; }
	
	/// <summary>
	/// Linear scan over every buoy by squared distance. With no buoys closer, it returns buoys[0].
	/// </summary>
	public virtual Transform GetNearestBuoy( Vector3 position )
	{
		Transform nearest = buoys[ 0 ];
		float distance = float.MaxValue;
		foreach( Transform buoy in buoys )
		{
			float dist = Vector3.SqrMagnitude( position - buoy.position );
			if( dist < distance )
			{
				distance = dist;
				nearest = buoy;
			}
		}

		return nearest;
	}
}
