// Stand-in for Unity's device input: touches, keys, mouse position, gyroscope and accelerometer, as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode
	{
		Escape = 27,
	}

	public struct Touch
	{
		int m_FingerId;
		Vector2 m_Position;
		TouchPhase m_Phase;

		/// <summary>Not Unity API: for the host, to make the touches it sets.</summary>
		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			m_FingerId = fingerId;
			m_Position = position;
			m_Phase = phase;
		}

		public int fingerId { get { return m_FingerId; } }

		public Vector2 position { get { return m_Position; } }

		public TouchPhase phase { get { return m_Phase; } }
	}

	public sealed class Gyroscope
	{
		internal Gyroscope() { }

		/// <summary>The host's gravity.</summary>
		public Vector3 gravity { get { return Host.gravity; } }

		public bool enabled { get; set; }

		public float updateInterval { get; set; } = 1f / 60f;
	}

	public static class Input
	{
		internal static Touch[] hostTouches = new Touch[0];
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];
		static readonly Gyroscope gyroscope = new Gyroscope();

		/// <summary>At a frame's start: this frame's touches, keys, and the mouse at the first touch (as on a phone).</summary>
		internal static void NewFrame()
		{
			current = hostTouches;
			if (current.Length > 0) Host.mousePosition = current[0].position;
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		public static int touchCount { get { return current.Length; } }

		public static Touch GetTouch(int index) { return current[index]; }

		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition { get { return Host.mousePosition; } }

		/// <summary>True during the frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static Gyroscope gyro { get { return gyroscope; } }

		public static Vector3 acceleration { get { return Host.acceleration; } }
	}
}
