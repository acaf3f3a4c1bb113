/*
 * Shows the drivetrain's display speed as text each frame, fills a speed bar, and records the
 * highest speed reached.
 */
using UnityEngine;

public class SpeedDisplay : MonoBehaviour
{
	private Drivetrain drivetrain;
	public TextMesh speedDisplay;
	public TextMesh rpmDisplay;
	public Material speedBarMaterial;
	
	private float maxSpeed;

	public int achievedMaxSpeed;
	
	public void Init( Drivetrain dt )
	{
		drivetrain = dt;

		// The speed at which the bar is full.
		maxSpeed = 400;
	}
	
	void Update()
	{
		int speed = drivetrain.GetDisplaySpeed();
		
		if( speed > achievedMaxSpeed )
			achievedMaxSpeed = speed;
		
		// The fill is the ease-out curve 1-(1-s)² with s = speed/400, so the bar fills fast at low
		// speed. At 200 km/h, s = 0.5 and the fill is 0.75.
		speedBarMaterial.SetFloat( "_Progress", 1 - ( 1 - speed / maxSpeed ) * ( 1 - speed / maxSpeed ) );
		
		speedDisplay.text = speed + "km/h";
	}
}
