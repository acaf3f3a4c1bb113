/*
 * Each time the help is enabled, shows the tilt steering graphics and their background if gyro
 * steering is on, and the swipe graphic otherwise.
 */
using UnityEngine;

public class IngameHelp : MonoBehaviour
{
	public GameObject steerTilt;
	public GameObject steerTiltBG;
	public GameObject steerSwipe;

	public GameObject swipeHandbrakeObject;
	public GameObject swipeHandbrakeText;
	public GameObject tiltHandbrakeObject;
	public GameObject tiltHandbrakeText;
	
	void OnEnable()
	{
		if( Options.SteeringWithGyro )
		{
			steerTilt.SetActive( true );
			steerTiltBG.SetActive( true );
			steerSwipe.SetActive( false );
		}
		else
		{
			steerTilt.SetActive( false );
			steerTiltBG.SetActive( false );
			steerSwipe.SetActive( true );
		}
	}
}
