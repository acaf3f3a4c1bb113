/*
 * Drag slider for music or sound volume, chosen by isMusic. Start reads the stored volume from
 * Options; each drag maps the pointer's world x onto 0 to 1 across startX to endX, writes it back
 * to Options and redraws. The indicator sits at that fraction along the track, while the bar's
 * x-scale and texture tiling both shrink by the same fraction, so the fill looks cropped rather
 * than squashed.
 */
using UnityEngine;

/// <summary>
/// VolumeSlider.cs
/// A class for showing and interacting with music and sounds volume in the main menu.
/// </summary>
public class VolumeSlider : Touchable
{
	public bool isMusic;
	
	public float startX;
	public float endX;
	private float length;
	private float currentVolume;
	private Transform indicator;
	
	public Camera mainCam;

	private Material barMat;		// The material with the slider that changes
	public Transform bar;
	private Vector3 initialBarScale;
	private Vector3 currentBarScale;

    /*********************************************
    * FUNCTIONS - Control                        *
    *********************************************/	
	private void Awake()
	{
		indicator = transform;
		barMat = bar.renderer.material;
		currentBarScale = initialBarScale = bar.localScale;
		
		length = endX - startX;
	}
	
	private void Start()
	{
		currentVolume = isMusic ? Options.MusicVolume : Options.SoundVolume;
		SetIndicatorForCurrentVolume();
	}
	
	private void SetIndicatorForCurrentVolume()
	{
		indicator.SetLocalPositionX(currentVolume * length + startX);
		
		// Scale bar
		currentBarScale.x = initialBarScale.x * currentVolume;
		bar.localScale = currentBarScale;
		
		barMat.mainTextureScale = new Vector2(currentVolume, 1);
	}
	
	private void ChangeVolume(float vol)
	{
		currentVolume = vol;
		
		if (isMusic)
		{
			Options.MusicVolume = currentVolume;
		}
		else
		{
			Options.SoundVolume = currentVolume;
		}
	}
	
	/*********************************************
	* FUNCTIONS - Touch functionality 		 	 *
	*********************************************/
	public override void OnTouchDrag()
	{
		Vector3 pos = mainCam.ScreenToWorldPoint(Input.mousePosition);
		// Example: startX -2, endX 2, pointer at x 1 gives (1 + 2) / 4 = 0.75; positions past
		// either end clamp to 0 or 1.
		ChangeVolume(Mathf.Clamp01((pos.x - startX) / length));
		SetIndicatorForCurrentVolume();
	}
	/// <summary>
	/// Release does nothing, since each drag has already applied the volume.
	/// </summary>
	public override void OnTouchUp(){}
}
