// Stand-in for the car physics package's drivetrain: pedals, steering and five gears plus reverse move the car's transform on flat ground.
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
	// Driver input, set by the car's controller
	public float throttle;		// 0..1
	public float brake;			// 0..1
	public float handbrake;		// 0..1
	public float steering;		// -1 (left) .. 1 (right)

	public int gear = 1;		// -1 reverse, 1..5 forward; shifts only when asked

	public float speed;			// m/s along the car's forward, negative when rolling backwards

	// Top speed (m/s) and acceleration (m/s²) of each forward gear, index = gear
	private static readonly float[] topSpeeds = { 0f, 20f, 32f, 45f, 58f, 70f };
	private static readonly float[] accelerations = { 0f, 8f, 6.5f, 5f, 4f, 3.2f };
	private const float reverseTopSpeed = 8f;
	private const float reverseAcceleration = 4f;

	private const float brakeDeceleration = 20f;
	private const float handbrakeDeceleration = 12f;
	private const float rollingDrag = 1f;

	private const float maxTurnRate = 60f;		// degrees per second at full lock
	private const float fullTurnSpeed = 10f;	// m/s from which the full turn rate is reached

	public void ShiftUp()
	{
		if (gear < 1)
			gear = 1;
		else if (gear < 5)
			gear++;
	}

	public void ShiftDown()
	{
		if (gear > 1)
			gear--;
		else
			gear = -1;
	}

	// Speed shown to the player: km/h, always positive
	public int GetDisplaySpeed()
	{
		return Mathf.RoundToInt(Mathf.Abs(speed) * 3.6f);
	}

	void Update()
	{
		float dt = Time.deltaTime;
		float gas = Mathf.Clamp01(throttle);

		// The engine pulls towards the gear's top speed, forwards or (in reverse) backwards
		float target, acceleration;
		if (gear == -1)
		{
			target = -reverseTopSpeed;
			acceleration = reverseAcceleration;
		}
		else if (gear >= 1 && gear <= 5)
		{
			target = topSpeeds[gear];
			acceleration = accelerations[gear];
		}
		else
		{
			target = 0f;
			acceleration = 0f;
		}

		bool pulling = gas > 0f && acceleration > 0f && speed * Mathf.Sign(target) < Mathf.Abs(target);
		if (pulling)
			speed = Mathf.MoveTowards(speed, target, acceleration * gas * dt);

		// Brakes, handbrake and, without the engine pulling, rolling drag slow the car down to a stop
		float deceleration = Mathf.Clamp01(brake) * brakeDeceleration + Mathf.Clamp01(handbrake) * handbrakeDeceleration;
		if (!pulling)
			deceleration += rollingDrag;
		speed = Mathf.MoveTowards(speed, 0f, deceleration * dt);

		// Steering turns the car only while it moves, more the faster it goes
		float turnRate = Mathf.Clamp(steering, -1f, 1f) * maxTurnRate * Mathf.Clamp01(Mathf.Abs(speed) / fullTurnSpeed);
		if (speed < 0f)
			turnRate = -turnRate;

		Transform tf = transform;
		tf.Rotate(0f, turnRate * dt, 0f);
		tf.position += tf.forward * (speed * dt);
	}
}
