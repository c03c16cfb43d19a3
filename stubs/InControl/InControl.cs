// Stand-in for InControl (InputManager, InputDevice, InputControl, TwoAxisInputControl): one device whose controls read 0 / not pressed unless the host sets them with SetValue; WasPressed/WasReleased hold for the first frame that reads them after a change.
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
			Name = name;
			LeftStick = new TwoAxisInputControl(LeftStickX, LeftStickY);
			RightStick = new TwoAxisInputControl(RightStickX, RightStickY);
			DPad = new TwoAxisInputControl(DPadX, DPadY);
		}

		public string Name { get; private set; }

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
		public InputControl DPadX { get; } = new InputControl();
		public InputControl DPadY { get; } = new InputControl();

		public TwoAxisInputControl LeftStick { get; private set; }
		public TwoAxisInputControl RightStick { get; private set; }
		public TwoAxisInputControl DPad { get; private set; }
	}

	public class InputControl
	{
		float m_Value;
		bool m_LastState;
		bool m_Changed;
		int m_EdgeFrame = -1;

		public float Value { get { return m_Value; } }
		public bool IsPressed { get { return m_Value != 0f; } }
		public bool State { get { return IsPressed; } }
		public bool WasPressed { get { return Edge() && IsPressed && !m_LastState; } }
		public bool WasReleased { get { return Edge() && !IsPressed && m_LastState; } }
		public bool HasChanged { get { return Edge(); } }

		// Set by the host (a test or a script): the control's new value.
		public void SetValue(float value)
		{
			if (!m_Changed || m_EdgeFrame >= 0) m_LastState = IsPressed;
			m_Value = value;
			m_Changed = true;
			m_EdgeFrame = -1;
		}

		public void SetPressed(bool pressed) { SetValue(pressed ? 1f : 0f); }

		bool Edge()
		{
			if (!m_Changed) return false;
			if (m_EdgeFrame < 0) m_EdgeFrame = EngineLoop.frameCount;
			if (m_EdgeFrame == EngineLoop.frameCount) return true;
			m_Changed = false;
			return false;
		}

		public static implicit operator bool(InputControl control) { return control.IsPressed; }
		public static implicit operator float(InputControl control) { return control.Value; }
	}

	public class TwoAxisInputControl
	{
		readonly InputControl m_X, m_Y;

		public TwoAxisInputControl(InputControl x, InputControl y) { m_X = x; m_Y = y; }

		public float X { get { return m_X.Value; } }
		public float Y { get { return m_Y.Value; } }
		public Vector2 Vector { get { return new Vector2(m_X.Value, m_Y.Value); } }
		public Vector2 Value { get { return Vector; } }
		public bool IsPressed { get { return m_X.IsPressed || m_Y.IsPressed; } }

		public static implicit operator bool(TwoAxisInputControl control) { return control.IsPressed; }
		public static implicit operator Vector2(TwoAxisInputControl control) { return control.Vector; }
	}
}
