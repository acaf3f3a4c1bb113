/*
 * After the player has at least one training race, waits 3 seconds and then blinks the object:
 * hidden for 0.5s, shown for 1s.
 */
using UnityEngine;

public class FirstTimeHelp : MonoBehaviour
{
	private int blinkTimes;
	
	public void Init()
	{
		if( PlayerData.trainingRaces > 0 ) this.Invoke( Blink, 3 );
	}
	
	void Blink()
	{
		if( gameObject.activeSelf )
		{
			gameObject.SetActive( false );
			// The counter is checked before it increments, so six more cycles are scheduled. The
			// object stays hidden after the seventh hide.
			if( blinkTimes++ < 6 )
			{ this.Invoke( Blink, 0.5f ); }
		}
		else
		{
			gameObject.SetActive( true );
			this.Invoke( Blink, 1 );
		}
	}
}
