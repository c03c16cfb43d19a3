// Stand-in for InControl (InputManager, InputDevice, InputControl, TwoAxisInputControl): one device whose controls read 0 / not pressed; WasPressed/WasReleased hold for the first frame that reads them after a change.
using UnityEngine;

namespace InControl
{
	public static class InputManager
	{
		public static InputDevice ActiveDevice { get; set; } = new InputDevice("None");
	}

	public class InputDevice
	{
		public InputDevice(string name)
		{
			LeftStick = new TwoAxisInputControl(LeftStickX, LeftStickY);
		}

		public InputControl Action1 { get; } = new InputControl();
		public InputControl Action2 { get; } = new InputControl();
		public InputControl Action3 { get; } = new InputControl();
		public InputControl Action4 { get; } = new InputControl();
		public InputControl DPadUp { get; } = new InputControl();
		public InputControl DPadDown { get; } = new InputControl();
		public InputControl DPadLeft { get; } = new InputControl();
		public InputControl DPadRight { get; } = new InputControl();
		public InputControl LeftStickX { get; } = new InputControl();
		public InputControl LeftStickY { get; } = new InputControl();
		public InputControl RightStickX { get; } = new InputControl();
		public InputControl RightStickY { get; } = new InputControl();

		public TwoAxisInputControl LeftStick { get; private set; }
	}

	public class InputControl
	{
		float m_Value;
		bool m_LastState;
		bool m_Changed;
		int m_EdgeFrame = -1;

		/// <summary>
		/// Nothing in this stub writes m_Value or m_Changed, so Value stays 0 and IsPressed,
		/// WasPressed and WasReleased stay false, unlike InControl, which updates each control from
		/// the device every frame.
		/// </summary>
		public float Value { get { return m_Value; } }
		public bool IsPressed { get { return m_Value != 0f; } }
		public bool WasPressed { get { return Edge() && IsPressed && !m_LastState; } }
		public bool WasReleased { get { return Edge() && !IsPressed && m_LastState; } }

		bool Edge()
		{
			if (!m_Changed) return false;
			if (m_EdgeFrame < 0) m_EdgeFrame = EngineLoop.frameCount;
			if (m_EdgeFrame == EngineLoop.frameCount) return true;
			m_Changed = false;
			return false;
		}

		public static implicit operator bool(InputControl control) { return control.IsPressed; }
	}

	public class TwoAxisInputControl
	{
		readonly InputControl m_X, m_Y;

		public TwoAxisInputControl(InputControl x, InputControl y) { m_X = x; m_Y = y; }

		public Vector2 Vector { get { return new Vector2(m_X.Value, m_Y.Value); } }
	}
}
