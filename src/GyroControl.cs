/*
 * Turns device tilt into a steering value, currentInput, in the range -1..1. It is a singleton
 * created on first access to Instance, which runs Init and then StartGyro. Init picks the
 * gyroscope, or the accelerometer as a fallback. StartGyro runs a coroutine that refreshes
 * currentInput every frame until StopGyro stops it.
 */
using UnityEngine;
using System.Collections;

public class GyroControl : MonoBehaviour {
	static GyroControl instance = null;

	public static GyroControl Instance {
		get {
			if(instance == null) Create();
			return instance;
		}
	}

	private Gyroscope gyro;

	private bool deviceHasGyro;
	private bool deviceHasAccel;
	
	readonly float accelerometerUpdateInterval = 1.0f/60.0f;

	//Modify this if it's too jittery for your application.
	float lowPassKernelWidthInSeconds = 0.015f;
	float lowPassFilterFactor;
	private Vector3 filteredAccelValue;

	private bool logState = true;
	public float currentInput;




    private static void Create()
    {
        instance = CreationHelper.SpawnScriptInstance<GyroControl>(null);
        instance.Init();
        instance.StartGyro();
    }

	public void Init () {
		deviceHasGyro = SystemInfo.supportsGyroscope;
		if(deviceHasGyro) {
			gyro = Input.gyro;
			gyro.updateInterval = 1.0f/30.0f;
			// The gyro stays off until GetGyroState enables it.
			gyro.enabled = false;
		}
		else if(deviceHasAccel = SystemInfo.supportsAccelerometer) {
			// The blend factor is the sample interval divided by the kernel width, so a wider
			// kernel gives a smaller factor and smoother input.
			lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		}
	}

	public void StartGyro() {
		if(deviceHasGyro) this.RestartCoroutine(GetGyroState);
		else if(deviceHasAccel) this.RestartCoroutine(GetAccelState);
	}

	public void StopGyro() {
		StopAllCoroutines();
		if(deviceHasGyro) gyro.enabled = false;
	}

	IEnumerator GetGyroState() {
		gyro.enabled = true;
		while(true) {
			// Tilt beyond ±0.8 of gravity saturates. For example, gravity.x 0.4 gives 0.4/0.8 =
			// 0.5.
			currentInput = Mathf.Clamp(gyro.gravity.x, -0.8f, 0.8f) / 0.8f;
			yield return null;
		}
	}

	IEnumerator GetAccelState() {
		// The filter starts from the current reading and waits one frame before smoothing.
		Vector3 filteredAccelValue = Input.acceleration;

		yield return null;

		while(true) {
			filteredAccelValue = Vector3.Lerp(filteredAccelValue, Input.acceleration, lowPassFilterFactor);
			// This is scaled like the gyro but saturates at ±0.7. For example, 0.35 gives 0.5.
			currentInput = Mathf.Clamp(filteredAccelValue.x, -0.7f, 0.7f) / 0.7f;
			yield return null;
		}
	}
}
