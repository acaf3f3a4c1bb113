/*
 * A touch steering slider. Dragging maps the touch x position to currentPosition in [-1, 1], which
 * moves an indicator along a track and rotates a wheel by up to 135 degrees. On release, the value
 * decays toward zero each frame, and Update turns itself off once it settles.
 */
using UnityEngine;

public class SteeringSlider : MultiTouchable
{
	public float startX, endX;
	private float length;
	private float halfLength;
	
	public float currentPosition;
	public Transform indicator;
	
	public Camera mainCam;
	
	private bool isHeld;
	
	public Transform wheel;
	
	void Awake()
	{
		length = endX - startX;
		halfLength = length / 2;
	}
	
	void Start()
	{ Refresh(); }
	
	private void Refresh()
	{
		// Maps -1..1 onto startX..endX. With startX -1 and endX 1, halfLength is 1, so a position
		// of 0.5 puts the indicator at x 0.5.
		indicator.SetLocalPositionX(halfLength + currentPosition * halfLength + startX);

		wheel.SetLocalEulerZ( -currentPosition * 135 );
	}
	
	void Update()
	{
		if( !isHeld )
		{
			// Multiplying by 0.9 each frame shrinks the value geometrically. Below 0.005 it snaps
			// to 0 and disables the component until the next touch.
			if( Mathf.Abs( currentPosition ) > 0.005f )
			{ currentPosition = currentPosition * 0.9f; }
			else
			{
				currentPosition = 0; enabled = false;
			}
			
			Refresh();
		}
	}
	
	public override void OnTouchDown( Vector2 position )
	{
		isHeld = true;
		// Update may have disabled the component after the last release, so a new touch turns it
		// back on.
		enabled = true;
	}
	
	public override void OnTouchDrag( Vector2 touchPoint )
	{
		// screen point to the indicator's local space
		Vector3 localTouchPos = indicator.parent.InverseTransformPoint( mainCam.ScreenToWorldPoint( touchPoint ) );
		// The inverse of the Refresh mapping: the track's centre gives 0 and its ends give ±1. It
		// is clamped below because a drag beyond the ends would go past the range.
		currentPosition = ( localTouchPos.x - startX - halfLength ) / length * 2;
		
		if( currentPosition > 1 ) currentPosition = 1;
		else if( currentPosition < -1 ) currentPosition = -1;
		
		Refresh();
	}
	
	public override void OnTouchUp()
	{
		isHeld = false;
	}
	
	public void Disable()
	{ gameObject.SetActive( false ); }
}
