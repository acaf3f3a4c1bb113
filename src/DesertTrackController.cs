/*
 * Turns the generic track controller into a point-to-point checkpoint hunt. It picks a fixed or
 * random ordered subset of the scene's checkpoints and destroys the rest. A floating arrow points
 * the player's car at the next active checkpoint. Laps, position ranking and wrong-way warnings
 * are switched off, and the lap display shows checkpoint progress instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class DesertTrackController : TrackController
{
	public Object arrowPrefab;

	/// <summary>
	/// Entries are 1-based indices into the scene's checkpoints array. SetupCheckpoints subtracts
	/// one from each.
	/// </summary>
	private int[] checkpointGroup1 = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
	private int[] checkpointGroup2 = { 10, 11, 2, 13, 4, 7, 8, 21, 9 };
	private int[] checkpointGroup3 = { 2, 3, 12, 11, 10, 18, 7, 6, 16, 15, 1 };

	private DesertArrow arrow;
	
	public override void Init( GameController control, int lapOverride )
	{
		base.Init( control, lapOverride );
		
		// Set after base.Init, which enables ranking when there are enough buoys, so this track
		// never ranks cars.
		positionUpdateEnabled = false;

		// This overwrites the animated text that SetupCheckpoints writes during base.Init, showing
		// "cp 0/N" without animation.
		UpdateCheckpointDisplayForPlayer( -1, false );
	}
	
	public override void SetupCars( Car[] cars )
	{
		base.SetupCars( cars );
		
		// The arrow is only spawned when missing, so a repeated SetupCars reuses it and just
		// retargets it to car 0 and the first checkpoint.
		if( !arrow ) // respawn...
			arrow = CreationHelper.Spawn<DesertArrow>( arrowPrefab, Vector3.zero );
		arrow.FollowOver( cars[ 0 ].transform );
		arrow.PointTowards( checkpoints[ 0 ].transform );
	}

	protected override void SetupCheckpoints()
	{
		int[] order;
		
		switch( Global.raceData.trackInfo.additionalParam )
		{
		case 1: order = checkpointGroup1; break;
		case 2: order = checkpointGroup2; break;
		case 3: order = checkpointGroup3; break;
		default: order = GetRandomCheckpointGroup(); break;// diff every race, not the same every time from pause menu
		}
		
		List<TrackCheckpoint> appliedCheckpoints = new List<TrackCheckpoint>();

		for( int ii = 0; ii < order.Length; ii++ )
		{
			appliedCheckpoints.Add( checkpoints[ order[ ii ] - 1 ] );
		}

		// One less than the number used, so a lap ends when the last checkpoint is passed rather
		// than on returning to checkpoint 0. With 10 checkpoints this is 9, and passing index 9
		// brings currentCheckpointNum to 9, which finishes the lap.
		checkpointCount = appliedCheckpoints.Count - 1;
		     
		for( int ii = 0; ii < checkpoints.Length; ii++ )
		{
			// Unused checkpoints are destroyed before the array is replaced, because afterwards
			// they could no longer be found.
			if( !appliedCheckpoints.Contains( checkpoints[ ii ] ) )
				Destroy( checkpoints[ ii ].gameObject );
		}
		
		checkpoints = appliedCheckpoints.ToArray();
		
		// checkpointCount is already set, not -1, so the base keeps it and only numbers the
		// checkpoints and activates the first.
		base.SetupCheckpoints();
		
		UpdateCheckpointDisplayForPlayer( 0 );
	}

	private int[] GetRandomCheckpointGroup()
	{
		int total = checkpoints.Length;
		int[] result = new int[ total ];
		
		for( int ii = 0; ii < total; ii++ )
		{
			result[ ii ] = ii + 1;
		}
		result.Shuffle();
		// Integer Random.Range excludes its upper bound, so the route has 10, 11 or 12 entries.
		System.Array.Resize( ref result, Random.Range( 10, 13 ) );
		return result;
	}

	protected override void ToggleCheckpoint( int num, bool enable )
	{
		base.ToggleCheckpoint( num, enable );
		
		if( enable )
		{
			// An activated checkpoint is the next target, so the arrow turns to it. A deactivated
			// one has just been passed, so the counter advances: passing index 2 shows "cp 3/N".
			arrow.PointTowards( checkpoints[ num ].transform );
		}
		else
		{
			UpdateCheckpointDisplayForPlayer( num );
		}
	}
	
	public override void UpdateLapDisplayForPlayer( int currentLap ) {} // no laps, no updates, only cp
	
	public void UpdateCheckpointDisplayForPlayer( int cpNum, bool animated = true )
	{
		lapDisplay.text = "cp " + ( cpNum + 1 ) + "/" + checkpoints.Length;
		if( animated )
			iTween.ScaleFrom( lapDisplay.gameObject, lapDisplay.transform.localScale * 2.0f, 0.5f );
	}
	
	protected override void ShowWrongWay() { }// since you don't have a direction blinking would just mean you messed up previously

	public override Transform GetNearestBuoy( Vector3 position )
	{
		Transform result = base.GetNearestBuoy( position );
		// Turns the nearest buoy to face the checkpoint after the player's current one, so
		// whatever uses the buoy's orientation faces the next target.
		result.LookAt( checkpoints[ playerProgresses[ 0 ].currentCheckpointNum + 1 ].transform.position, Vector3.up ); // no complicated calc

		return result;
	}
}
