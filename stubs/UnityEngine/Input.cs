// Stand-in for UnityEngine.Input, Touch, TouchPhase, KeyCode, Gyroscope (Unity engine): real input state that the host sets (Input.Set*); Down/Up edges last one frame; gyro and acceleration hold what is set.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase) : this(fingerId, position, phase, Vector2.zero) { }

		public Touch(int fingerId, Vector2 position, TouchPhase phase, Vector2 deltaPosition)
		{
			this.fingerId = fingerId; this.position = position; this.phase = phase; this.deltaPosition = deltaPosition;
			deltaTime = Time.unscaledDeltaTime; tapCount = 1;
		}

		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
		public Vector3 userAcceleration { get; set; }
		public Vector3 gravity { get; set; } = new Vector3(0f, -1f, 0f);
		public Vector3 rotationRate { get; set; }
		public Quaternion attitude { get; set; } = Quaternion.identity;
		public float updateInterval { get; set; } = 0.0167f;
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
		public static bool anyKey { get { return s_held.Count > 0; } }
		public static bool anyKeyDown { get { return s_down.Count > 0; } }
		public static int touchCount { get { return s_touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }

		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }

		public static bool GetKey(KeyCode key) { return s_held.Contains((int)key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains((int)key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains((int)key); }
		public static bool GetMouseButton(int button) { return s_held.Contains(MouseBase + button); }
		public static bool GetMouseButtonDown(int button) { return s_down.Contains(MouseBase + button); }
		public static bool GetMouseButtonUp(int button) { return s_up.Contains(MouseBase + button); }
		public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		// Host side: what the player does.
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void SetMouseButton(int button, bool down) { SetHeld(MouseBase + button, down); }
		public static void SetKey(KeyCode key, bool down) { SetHeld((int)key, down); }
		public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }

		// Touches stay as set; after each frame Began/Moved become Stationary and Ended/Canceled ones are removed.
		public static void SetTouches(params Touch[] touches) { s_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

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

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334,
		JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339
	}
}
