// Stand-in for Unity's device input: touches, keys, mouse position, gyroscope and accelerometer, as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B = 98, C = 99, D = 100, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, Menu = 319,
	}

	public struct Touch
	{
		int m_FingerId;
		Vector2 m_Position;
		Vector2 m_PositionDelta;
		float m_TimeDelta;
		int m_TapCount;
		TouchPhase m_Phase;

		/// <summary>Not Unity API: for the host, to make the touches it sets.</summary>
		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			m_FingerId = fingerId;
			m_Position = position;
			m_PositionDelta = Vector2.zero;
			m_TimeDelta = 0f;
			m_TapCount = 1;
			m_Phase = phase;
		}

		public int fingerId { get { return m_FingerId; } }

		public Vector2 position { get { return m_Position; } }

		public Vector2 deltaPosition { get { return m_PositionDelta; } internal set { m_PositionDelta = value; } }

		public float deltaTime { get { return m_TimeDelta; } internal set { m_TimeDelta = value; } }

		public int tapCount { get { return m_TapCount; } }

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

		/// <summary>At a frame's start: this frame's touches (with their deltas), keys, and the mouse at the first touch (as on a phone).</summary>
		internal static void NewFrame(float frameLength)
		{
			var previous = current;
			var touches = new List<Touch>();
			foreach (var host in hostTouches)
			{
				var touch = host;
				touch.deltaTime = frameLength;
				foreach (var before in previous)
					if (before.fingerId == touch.fingerId && touch.phase != TouchPhase.Began) touch.deltaPosition = touch.position - before.position;
				touches.Add(touch);
			}
			current = touches.ToArray();
			if (current.Length > 0) Host.mousePosition = current[0].position;
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		public static int touchCount { get { return current.Length; } }

		public static Touch GetTouch(int index) { return current[index]; }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }

		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition { get { return Host.mousePosition; } }

		/// <summary>True during the frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static Gyroscope gyro { get { return gyroscope; } }

		public static Vector3 acceleration { get { return Host.acceleration; } }
	}
}
