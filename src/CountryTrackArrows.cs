/*
 * Animates a strip of arrows on the track by stepping the material's texture offset through three
 * frames every 0.33s. On a reversed track the texture is mirrored.
 */
using UnityEngine;

public class CountryTrackArrows : MonoBehaviour
{
	public Material arrows; // must use clamp tile method
	private Vector2 offset;
	private int step;
	private int maxSteps = 3;
	
	void Start()
	{
		// A horizontal scale of -1 flips the arrows to point the other way when the track runs in
		// reverse.
		arrows.mainTextureScale = new Vector2( GameController.instance.track.isReverse? -1 : 1, 1 );
		offset = arrows.mainTextureOffset;
		
		this.InvokeRepeating( StepArrowOffset, 0.2f, 0.33f );
	}
	
	void StepArrowOffset()
	{
		step++;
		if( step >= maxSteps ) step = 0;
		// step cycles 1, 2, 0, which gives offsets of about 0.667, 0.333 and 1.0 in turn.
		offset.x = 1.0f - ( float )step / maxSteps;
		arrows.mainTextureOffset = offset;
	}
}
