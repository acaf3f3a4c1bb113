/*
 * Copies world pose between transforms and sets a single local axis value, keeping the others.
 */
using UnityEngine;

public static class TransformExtensions
{
	public static void CopyPosRotFrom(this Transform tf, Transform source)
	{
		tf.position = source.position;
		tf.rotation = source.rotation;
	}

	public static void SetLocalPositionX(this Transform tf, float x)
	{
		// localPosition returns a copy, so the edited vector must be assigned back.
		Vector3 position = tf.localPosition;
		position.x = x;
		tf.localPosition = position;
	}

	public static void SetLocalEulerZ(this Transform tf, float z)
	{
		Vector3 angles = tf.localEulerAngles;
		angles.z = z;
		tf.localEulerAngles = angles;
	}
}
