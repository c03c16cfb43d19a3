// Stand-in for UnityEngine.Input, Touch, TouchPhase, KeyCode, Gyroscope (Unity engine): real input state that the host sets (Input.Set*); Down/Up edges last one frame; gyro and acceleration hold what is set.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
		/// <summary>
		/// Settable so the host can feed values, while Unity's userAcceleration is read-only sensor
		/// data.
		/// </summary>
		public Vector3 userAcceleration { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<int> s_held = new HashSet<int>();
		static readonly HashSet<int> s_down = new HashSet<int>();
		static readonly HashSet<int> s_up = new HashSet<int>();
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static Touch[] s_touches = new Touch[0];
		static Gyroscope s_gyro = new Gyroscope();

		const int MouseBase = 100000;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static Gyroscope gyro { get { return s_gyro; } }
		public static string[] joystickNames { get; set; } = new string[0];
		public static int touchCount { get { return s_touches.Length; } }

		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }

		public static bool GetKey(KeyCode key) { return s_held.Contains((int)key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains((int)key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains((int)key); }
		public static bool GetMouseButton(int button) { return s_held.Contains(MouseBase + button); }
		public static bool GetMouseButtonDown(int button) { return s_down.Contains(MouseBase + button); }
		public static bool GetMouseButtonUp(int button) { return s_up.Contains(MouseBase + button); }
		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws for an axis not set up in
		/// its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }

		// Host side: what the player does.
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void SetMouseButton(int button, bool down) { SetHeld(MouseBase + button, down); }
		public static void SetKey(KeyCode key, bool down) { SetHeld((int)key, down); }

		static void SetHeld(int code, bool down)
		{
			if (down && s_held.Add(code)) s_down.Add(code);
			else if (!down && s_held.Remove(code)) s_up.Add(code);
		}

		internal static void EndFrame()
		{
			s_down.Clear();
			s_up.Clear();
			var next = new List<Touch>();
			foreach (Touch t in s_touches)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				Touch n = t;
				n.phase = TouchPhase.Stationary;
				n.deltaPosition = Vector2.zero;
				next.Add(n);
			}
			s_touches = next.ToArray();
		}

		internal static void ResetAll()
		{
			s_held.Clear(); s_down.Clear(); s_up.Clear(); s_axes.Clear();
			s_touches = new Touch[0];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			s_gyro = new Gyroscope();
		}
	}

	/// <summary>
	/// Only a few key codes exist here, with the same numbers as Unity's KeyCode values.
	/// </summary>
	public enum KeyCode
	{
		Backspace = 8, Return = 13, Escape = 27, Space = 32,
		A = 97, B = 98, D = 100, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}
}
