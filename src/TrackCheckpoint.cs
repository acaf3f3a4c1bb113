using System;
using UnityEngine;

/// <summary>
/// A trigger across the track. Every car entering it is reported with its id and this checkpoint's
/// number; TrackController decides what the pass means.
/// </summary>
public class TrackCheckpoint : MonoBehaviour
{
	// (carID, checkpointNum)
	public static event Action<int, int> PassedEvent;

	public int num;

	// Whether this is the checkpoint shown to the player as the next one. It does not filter passes.
	protected bool activated;

	public virtual void ToggleActive(bool enable)
	{
		activated = enable;
	}

	protected void OnTriggerEnter(Collider other)
	{
		// The car sits on the collider's rigidbody, or on the collider's object or one of its parents.
		Transform tf = other.attachedRigidbody != null ? other.attachedRigidbody.transform : other.transform;
		Car car = null;
		while (car == null && tf != null)
		{
			car = tf.GetComponent<Car>();
			tf = tf.parent;
		}

		if (car != null && PassedEvent != null)
		{
			PassedEvent(car.id, num);
		}
	}
}
