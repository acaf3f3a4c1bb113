/*
 * A checkpoint ring that scales and fades in when activated and grows and fades out when
 * deactivated. While enabled, it spins every frame and stays turned toward the camera.
 * FadeFinished runs 1.5s after each toggle and brings renderer and Update visibility in line with
 * the final activated state.
 */
using UnityEngine;

public class DesertTrackCheckpoint : TrackCheckpoint
{
	public Renderer ring;
	
	private Transform ringTransform;
	private Transform camTransform;

	public enum Axis
	{
		up, down, left, right, forward, back
	}

	public Axis axis; // was used for stock track, doesn't matter, but can mix up...	
	public bool reverseFace; // for faked rotation
	public Vector3 axisVector;
	private float rotationAngle;
	public float yRotationAngle;

	private Vector3 initialScale;
	
	void Start()
	{
		// Checkpoints that are not active at start stay hidden, and their Update stays off until
		// ToggleActive turns them on.
		if( !activated )
		{
			enabled = false;
			ring.enabled = false;
		}

		camTransform = MainCam.Get().transform;
		ringTransform = ring.transform;
		initialScale = ringTransform.localScale;
	}

	public override void ToggleActive( bool enable )
	{
		base.ToggleActive( enable );
		
		// The ring transform is cached in Start, so a toggle before Start only updates the base
		// state. Start then applies the visibility.
		if( ringTransform == null ) return;
		
		if( enable )
		{
			enabled = ring.enabled = true;
			ring.material.SetAlpha( 0.0f );
			
			// The ring starts 30% larger and invisible, then shrinks to its normal size over 0.5s
			// while fading in over 1s.
			ringTransform.localScale = initialScale * 1.3f;
			iTween.ScaleTo( ring.gameObject, initialScale, 0.5f );
			iTween.FadeTo( ring.gameObject, 1, 1.0f );
			
			this.Reinvoke( FadeFinished, 1.5f );
		}
		else
		{
			iTween.ScaleTo( ring.gameObject, initialScale * 1.3f, 1.5f );
			iTween.FadeTo( ring.gameObject, 0, 1.5f );
			
			this.Reinvoke( FadeFinished, 1.5f  );
		}
	}
	
	private void FadeFinished()
	{
		// The ring ends shown or hidden according to activated at this moment, not the direction
		// of the tween that just ran.
		ring.enabled = activated;
		enabled = activated;
	}
	
	void Update()
	{
		yRotationAngle = camTransform.eulerAngles.y + 90;
		// Spin speed is 40 degrees per second times num, the index SetupCheckpoints assigns.
		// Checkpoint 2 spins at 80°/s, and checkpoint 0 does not spin.
		rotationAngle += ( Time.deltaTime * 40 * num );
		ringTransform.eulerAngles = new Vector3( rotationAngle, yRotationAngle, 0 );
	}
}
