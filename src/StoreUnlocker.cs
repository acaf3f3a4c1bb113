/*
 * Drag-to-unlock slider for the store: dragging moves the knob between startX and endX, and
 * passing 90% of the track calls StorePage.UnlockAction once. Releasing before that enables
 * Update, which springs the knob back toward startX. A triggered unlock blocks retriggering until
 * ResetUnlock, passed to Reinvoke with 3 seconds, clears the flag.
 */
using UnityEngine;

/// <summary>
/// StoreUnlocker.cs
/// Controls the slider used in the store page for unlocking the game.
/// </summary>
public class StoreUnlocker : Touchable
{
	/*******************************************
	* VARIABLES                                *
	*******************************************/
	private Transform tf;
	
	public Camera mainCam;
	public float startX;
	public float endX;
	private float length;

	private bool unlockTriggered;
	
	public StorePage control;
	
	/*******************************************
 	* FUNCTIONS - Control                      *
 	*******************************************/
	// Perform initializations
	private void Awake()
	{
		tf = transform;
		length = endX - startX;
		
		// Starts disabled so the spring-back in Update only runs after a release.
		enabled = false;
	}
	
	private void Update()
	{
		// Each frame the knob keeps 90% of its offset, e.g. from 0.5 of the track to 0.45, and
		// snaps to startX once at or below 0.01.
		float val = (tf.localPosition.x - startX) / length;
		if (val <= 0.01f) 
		{
			enabled = false;
			tf.SetLocalPositionX(startX);
			return;
		}
		tf.SetLocalPositionX(startX + length * val * 0.9f);
	}
	
	/*******************************************
 	* FUNCTIONS - Functionality                *
 	*******************************************/
	public override void OnTouchDown()
	{
		enabled = false;
	}

	public override void OnTouchDrag ()
	{
		Vector3 pos = mainCam.ScreenToWorldPoint(Input.mousePosition);
		float newX = Mathf.Clamp(pos.x, startX, endX);
		tf.SetLocalPositionX(newX);
		
		float value = (newX - startX) / length;
		if (value > 0.9f && !unlockTriggered)
		{
			TriggerUnlock();
		}
	}
	
	public override void OnTouchUp()
	{
		if (!unlockTriggered)
		{
			enabled = true;
		}
	}
	
	private void TriggerUnlock()
	{
		unlockTriggered = true;
		
		this.Reinvoke(ResetUnlock, 3f);
		
		control.UnlockAction();
	}
	
	private void ResetUnlock()
	{
		unlockTriggered = false;
		enabled = true;
	}

}
