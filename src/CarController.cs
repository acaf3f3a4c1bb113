using UnityEngine;

/// <summary>
/// The player's driving: the on-screen buttons and the steering, by tilt or by the slider as the
/// options say, passed on to the car's Drivetrain.
/// </summary>
public class CarController : MonoBehaviour
{
	private Drivetrain drivetrain;

	private bool gearUpWasPressed;
	private bool gearDownWasPressed;

	void Awake()
	{
		drivetrain = GetComponent<Drivetrain>();
	}

	void Update()
	{
		MobileControllerButtons buttons = MobileControllerButtons.instance;

		drivetrain.throttle = buttons.throttleButton.pressed ? 1 : 0;
		drivetrain.brake = buttons.brakeButton.pressed ? 1 : 0;
		drivetrain.handbrake = buttons.handbrakeButton.pressed ? 1 : 0;
		drivetrain.steering = Options.SteeringWithGyro ? GyroControl.Instance.currentInput : buttons.steeringSlider.currentPosition;

		// One shift per press, when the button goes down.
		if (buttons.gearUpButton.pressed && !gearUpWasPressed)
		{
			drivetrain.ShiftUp();
		}
		if (buttons.gearDownButton.pressed && !gearDownWasPressed)
		{
			drivetrain.ShiftDown();
		}
		gearUpWasPressed = buttons.gearUpButton.pressed;
		gearDownWasPressed = buttons.gearDownButton.pressed;
	}

	/// <summary>
	/// Turning it off also lets go of the pedals and the steering.
	/// </summary>
	public void Toggle(bool enable)
	{
		enabled = enable;
		if (!enable)
		{
			drivetrain.throttle = 0;
			drivetrain.brake = 0;
			drivetrain.handbrake = 0;
			drivetrain.steering = 0;
		}
	}
}
