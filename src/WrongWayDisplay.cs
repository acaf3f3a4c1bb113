/*
 * Blinks this object's renderer a few times, then hides it.
 */
using UnityEngine;

public class WrongWayDisplay : MonoBehaviour {

	Renderer r;
	int blinkNum;

	void Awake()
	{
		r = renderer;
	}

	public void Play()
	{
		blinkNum = 0;
		this.ReinvokeRepeating( Blink, .2f, .5f );
	}

	void Blink()
	{
		r.enabled = !r.enabled;
		blinkNum++;

		// After six toggles the repeat stops and the renderer stays hidden.
		if ( blinkNum >= 6 )
		{
			this.CancelInvoke( Blink );
			r.enabled = false;
		}
	}
}
