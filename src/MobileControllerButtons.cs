/*
 * Exposes the on-screen driving controls through a static instance. When tilt steering is on, the
 * handbrake button is moved to the tilt spot.
 */
using UnityEngine;

public class MobileControllerButtons : MonoBehaviour {
	public static MobileControllerButtons instance;

	public BoolButton throttleButton;
	public BoolButton brakeButton;
	public BoolButton handbrakeButton;
	public BoolButton gearUpButton;
	public BoolButton gearDownButton;
	
	public SteeringSlider steeringSlider;
	public Transform tiltHandbrakeSpot;

	void Awake(){
		instance = this;
	}

	void Start(){
		if(Options.SteeringWithGyro) handbrakeButton.transform.localPosition = tiltHandbrakeSpot.localPosition;
	}
}
