using System.Collections;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using System.Xml.Serialization;
using Object = UnityEngine.Object;

using miberen;
using galrerel;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class InputController : MonoBehaviour
{
    private static int prevTouchCount = 0;

	private static ControlState _currentControlState = ControlState.MOUSE_RELATIVE;
	private Camera guiCamera;
	[SerializeField] private LayerMask guiButtonsLayerMasks;

	private Vector3 prevTouchPosition0 = Vector3.zero;
	private Vector3 prevTouchPosition1 = Vector3.zero;
	private Vector3 prevMousePosition = Vector3.zero;

	public static InputController instance = null;

	public static int touchCount
	{
		get
		{
			return Input.touchCount + System.Convert.ToInt32(Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0));
		}
	}

	public static ControlState currentControlState
	{
		get
		{
			return _currentControlState;
		}
		private set
		{
			_currentControlState = value;
		}
	}

	public static bool CompareControlState( ControlState ctrlState )
	{
		if( currentControlState == ctrlState )
			return true;
		else
			return false;
	}

	public static bool mouseOverlapsWithButton
	{
		get
		{
			return Physics2D.Raycast(SoccerUtilities.ScreenToWorldPoint2D(Input.mousePosition), Vector3.forward);
		}
	}

	public static bool mouseOverlapsWithGuiButton
	{
		get
		{
		    Debug.Log("MouseOverlap");

		    if (instance.guiCamera == null)
		        instance.guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();

             
			Vector3 mousePosition = Camera.main.WorldToViewportPoint(SoccerUtilities.ScreenToWorldPoint2D(Input.mousePosition));
			Vector3 guiWorldPosition = instance.guiCamera.ViewportToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, (-instance.guiCamera.transform.position.z)));

			if (mousePosition.y > 1)
				return true;

			return Physics2D.Raycast(guiWorldPosition, Vector3.forward, 1, instance.guiButtonsLayerMasks) != default(RaycastHit2D);
		}
	}

	public static bool TouchOverlapsWithGuiButton(int touchId)
	{
		if (instance.guiCamera == null)
			instance.guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();

		Vector3 mousePosition = Camera.main.WorldToViewportPoint(SoccerUtilities.ScreenToWorldPoint2D(TouchPosition( touchId )));
		Vector3 guiWorldPosition = instance.guiCamera.ViewportToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, (-instance.guiCamera.transform.position.z)));

		if (mousePosition.y > 1)
			return true;

		return Physics2D.Raycast(guiWorldPosition, Vector3.forward, 1, instance.guiButtonsLayerMasks) != default(RaycastHit2D);
	}

	public static bool useAnalogPad { get; private set; }
	public static bool useGamepadAllowed
	{
		get { return gamepadBlocked ? false : useGamepad; }
	}

	private static bool mUseGamepad = false;
	public static bool useGamepad
	{
		get
		{
			if (GameController.isAndroidTvBuild)
				return true;

			return mUseGamepad;
		}

		set
		{
			mUseGamepad = value;
		}
	}

	public static bool gamepadBlocked { get; set; } = false;

	public static bool gamepadConnected { get; private set; } = false;

	private static bool prevUseGamePad = false;

	void Singleton()
	{
		// Stops all coroutine in order to implement Don't Destroy On Load
		StopAllCoroutines();

		// SINGLETON IMPLEMENTATION
		//  (DON'T DESTROY CONTROLLER ON LOAD, MULTIPLE INPUT CONTROLLER GET DESTROYED)
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			//Destroy our object as this instance is a duplicate
			Destroy(gameObject);
		}
	}

	void Awake()
	{
		Singleton();

		StartCoroutine( CheckForControllers() );
	}

	void OnLevelWasLoaded()
	{
		CheckDisablePads();
	}

	void Start()
	{
		currentControlState = ControlState.PAD_ONSCREEN;

		CheckDisablePads();

		Screen.sleepTimeout = useGamepad ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;

		if (GameController.currentGameState == GameState.INGAME)
			guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
	}

	void CheckDisablePads()
	{
		if (gamepadConnected || CompareControlState(ControlState.DIRECT) || CompareControlState(ControlState.MOUSE_RELATIVE))
			SetUseAnalogPad( false );
	}

	#region GamePad

	private static bool analogLeftPressed = false;
	private static bool analogRightPressed = false;
	private static bool analogUpPressed = false;
	private static bool analogDownPressed = false;

	private static float controllerAnalogPressThreshold = 0.5f;

	private static float maxAnalogPositionDistance = 7.5f;
	private static Vector2 gamePadPosition = Vector2.zero;
	public static  float gamepadSensitivity = 1f;
	public AnimationCurve gamepadSmoothCurve;

	public static bool AnalogLeftWasReleased = false;
	public static bool AnalogRightWasReleased = false;
	public static bool AnalogUpWasReleased = false;
	public static bool AnalogDownWasReleased = false;
	public static bool AnalogLeftWasPressed = false;
	public static bool AnalogRightWasPressed = false;
	public static bool AnalogUpWasPressed = false;
	public static bool AnalogDownWasPressed = false;


	[SerializeField]
	private float distanceFactor = 5;

	void UpdateGamepadSensitivity()
	{
	}

	void Update()
	{
		UpdateGamepadSensitivity();

		ResetKeyDefinitions();
		HandleKeyDefinitions();

		HandleAnalogPadControlls();
		if (TouchDown(0)) {
			useGamepad = false;
			if (!CompareControlState(ControlState.MOUSE_RELATIVE))
				SetUseAnalogPad(true);

		}
		if (!useGamepad)
			CheckGamepadUse();


		if (GameController.isAndroidTvBuild)
			SetUseAnalogPad( false );

		UpdateSleepTimeOut();
	}

	void LateUpdate()
	{
		prevTouchPosition0 = TouchPosition(0);
		prevTouchPosition1 = TouchPosition(1);
		prevMousePosition = Input.mousePosition;
		prevTouchCount = GetTouchCount();
	}

    void CheckForControlChangeWindows()
	{
        if (Input.GetMouseButtonDown (0) && Input.touchCount > 0) 
		{
			if( currentControlState != ControlState.PAD_ONSCREEN)
			{
				Debug.Log( "Setting Control State to Pad" );
				currentControlState = ControlState.PAD_ONSCREEN;
				SetUseAnalogPad(true);
			}
		}
		else if( Input.GetMouseButtonDown(0) && currentControlState != ControlState.MOUSE_RELATIVE)
		{
			Debug.Log( "Setting Control State to Mouse" );
			currentControlState = ControlState.MOUSE_RELATIVE;
			SetUseAnalogPad(false);
		}
	}

	void UpdateSleepTimeOut()
	{
		if (prevUseGamePad != useGamepad)
		{
			Screen.sleepTimeout = useGamepad ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
		}

		prevUseGamePad = useGamepad;
	}

	public bool TouchingButton()
	{
		if (Physics2D.OverlapPoint(SoccerUtilities.ScreenToWorldPoint2D(TouchPosition(0))) != null)
		{
			if (Physics2D.OverlapPoint(SoccerUtilities.ScreenToWorldPoint2D(TouchPosition(0))).CompareTag("Button"))
				return true;
		}

		return false;
	}

	public static bool TouchDown(int touchId)
	{
		return instance.g_TouchDown(touchId);
	}

	private bool g_TouchDown(int touchId)
	{
		try
		{
			if (Input.touchCount > touchId)
			{
				Touch touch = Input.GetTouch(touchId);

				if (touch.phase == TouchPhase.Began)
				{
					return true;
				}
			}
		}
		catch (IndexOutOfRangeException e)
		{
			Debug.Log("OutOfRangeExceptionOccured");
			Debug.Log(e.StackTrace);
		}

		if (touchId == 0 && Input.GetMouseButtonDown(0))
		{
			return true;
		}

		return false;
	}

	public static bool Touching(int touchId)
	{
		return instance.g_Touching(touchId);
	}

	private bool g_Touching(int touchId)
	{
		if (TouchDown(touchId))
			return false;

		if ( prevTouchCount > GetTouchCount() )
			return false;

		try
		{
			if (Input.touchCount > touchId)
			{
				if (Input.GetTouch(touchId).phase == TouchPhase.Moved || Input.GetTouch(touchId).phase == TouchPhase.Stationary)
				{
					return true;
				}
			}
		}
		catch (IndexOutOfRangeException e)
		{
			Debug.Log("OutOfRangeExceptionOccured0");
			Debug.Log(e.StackTrace);
		}

		if (touchId == 0 && Input.GetMouseButton(0))
		{
			return true;
		}

		return false;
	}

	public static bool TouchUp(int touchId)
	{
		return instance.g_TouchUp(touchId);
	}

	private bool g_TouchUp(int touchId)
	{
		try
		{
			if (Input.touchCount > touchId)
			{
				if (Input.GetTouch(touchId).phase == TouchPhase.Ended || Input.GetTouch(touchId).phase == TouchPhase.Canceled)
				{
					return true;
				}
			}
		}
		catch (IndexOutOfRangeException e)
		{
			Debug.Log("OutOfRangeExceptionOccured1");
			Debug.Log(e.StackTrace);
		}

		if (touchId == 0 && Input.GetMouseButtonUp(0))
		{
			return true;
		}

		return false;
	}

	public static bool TouchAny(int touchId)
	{
		if (TouchDown(touchId))
			return true;

		if (Touching(touchId))
			return true;

		if (TouchUp(touchId))
			return true;

		return false;
	}

	public static Vector3 TouchPosition(int touchId)
	{
		return instance.g_TouchPosition(touchId);
	}

	private Vector3 g_TouchPosition(int touchId)
	{
		try
		{
			if (Input.touchCount > touchId)
			{
				Touch touch = Input.GetTouch(touchId);

				return touch.position;
			}
		}
		catch (IndexOutOfRangeException e)
		{
			Debug.Log("OutOfRangeExceptionOccured2");
			Debug.Log(e.StackTrace);
		}

		return Input.mousePosition;
	}

    public static Vector3 mouseDeltaPosition
    {
        get
        {
			return SoccerUtilities.ScreenToWorldPoint2D (Input.mousePosition) - SoccerUtilities.ScreenToWorldPoint2D (instance.prevMousePosition);
        }
    }

	public static Vector3 TouchPrevPosition(int touchId)
	{
		return instance.g_TouchPrevPosition(touchId);
	}

	private Vector3 g_TouchPrevPosition(int touchId)
	{
		if (touchId == 0)
		{
			if (TouchDown(0))
			{
				return TouchPosition(0);
			}
			else
			{
				return prevTouchPosition0;
			}
		}
		else if (touchId == 1)
		{
			if (TouchDown(1))
			{
				return TouchPosition(1);
			}
			else
			{
				return prevTouchPosition1;
			}
		}
		Debug.LogError("You are trying to access the previous position of a non saved touch state. This is not possible. Returning Vector3.zero now");
		return Vector3.zero;
	}

	public int GetTouchCount()
	{
		if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
			return (Input.touchCount + 1);
		else
			return Input.touchCount;
	}

	#region IN GAME GamePad Position Handling

	public static Vector3 IngamePadPosition
	{
		get
		{
			return gamePadPosition;
		}
	}

	public void SetUseAnalogPad(bool value)
	{
		if (LevelController.instance != null)
		{
			if (LevelController.CurrentState == LevelState.GOAL)
				return;

			Singleton<HudAnalogPadRelative>.Instance.gameObject.SetActive( value );
			useAnalogPad = value;
			if (!CompareControlState(ControlState.MOUSE_RELATIVE))
				useGamepad = !value;
		}
	}

	public void SetUseGamepad(bool value)
	{
		SetUseAnalogPad( !value );
		InputController.useGamepad = value;
		InputController.gamepadConnected = value;

        if (!GameController.instance.AnalyticsUsedGamePad && value)
        {
            GameController.instance.AnalyticsUsedGamePad = true;
            AnalyticsManager.Instance.LogEvent("GAMEPAD_USED");
        }
	}

	private void HandleAnalogPadControlls()
	{
		if (LevelController.instance != null)
		{
			if (InControl.InputManager.ActiveDevice.LeftStickX.Value > -controllerAnalogPressThreshold)
			{
				analogLeftPressed = false;
			}
			else
				SetUseGamepad( true );

			if (InControl.InputManager.ActiveDevice.LeftStickX.Value < controllerAnalogPressThreshold)
			{
				analogRightPressed = false;
			}
			else
				SetUseGamepad( true );

			if (InControl.InputManager.ActiveDevice.LeftStickY.Value < controllerAnalogPressThreshold)
			{
				analogUpPressed = false;
			}
			else
				SetUseGamepad( true );

			if (InControl.InputManager.ActiveDevice.LeftStickY.Value > -controllerAnalogPressThreshold)
			{
				analogDownPressed = false;
			}
			else
				SetUseGamepad( true );
		}
	}

	public static void ResetGamePadPosition()
	{
		relativeControlPosition = Vector2.zero;
		gamePadPosition = LevelController.instance.ball.transform.position;
	}

	void OnDrawGizmos()
	{
	}

	private static Vector2 relativeControlPosition = new Vector2();
	public static void UpdateGamePadPosition()
	{
		if (LevelController.CurrentState == LevelState.DRAG)
		{
			float x = 0f;
			float y = 0f;
			float joystickSensitivity = 0f;
				
			if (!useGamepad)
			{
				if( CompareControlState(ControlState.PAD_ONSCREEN))
				{

					x = -Singleton<HudAnalogPadRelative>.Instance.relativePosition.x;
					y = -Singleton<HudAnalogPadRelative>.Instance.relativePosition.y;

					gamePadPosition = LevelController.instance.ball.transform.position + new Vector3(x,y,0) * maxAnalogPositionDistance;
					LevelController.instance.shootIndicator.UpdateShootIndicatorPosition();
				}
				else if( CompareControlState(ControlState.MOUSE_RELATIVE) && (Input.GetMouseButton(1) == false ))
				{
					gamePadPosition = SoccerUtilities.ScreenToWorldPoint2D( Input.mousePosition);
				}
			}
			else
			{
				Vector2 leftStick = InControl.InputManager.ActiveDevice.LeftStick.Vector;

				float joystickMagnitude = Mathf.Sqrt( (leftStick.x * leftStick.x) + (leftStick.y * leftStick.y) );

				Vector2 gamepadNormalVector = new Vector2(1.2f * leftStick.x * instance.gamepadSmoothCurve.Evaluate(joystickMagnitude), 1.2f * leftStick.y * instance.gamepadSmoothCurve.Evaluate(joystickMagnitude));

				joystickSensitivity = 1f;

				float gamepadDistanceFromMiddle = Vector2.Distance(Vector2.zero, leftStick);

				if (gamepadDistanceFromMiddle >= 0.975f)
					joystickSensitivity = 3f;


				x = gamepadNormalVector.x * joystickSensitivity;
				y = gamepadNormalVector.y * joystickSensitivity;

				float gamepadMoveFac = 128f;
				float maxControlPosition = 1f;

				relativeControlPosition.x += (x / gamepadMoveFac) * gamepadSensitivity;
				relativeControlPosition.y += (y / gamepadMoveFac) * gamepadSensitivity;

				relativeControlPosition = Vector3.zero + Vector3.ClampMagnitude(relativeControlPosition, maxControlPosition);

				float relCntrlPosDist = Vector3.Distance(Vector3.zero, relativeControlPosition);

				gamePadPosition = (Vector2)LevelController.instance.ball.transform.position + relativeControlPosition * (maxAnalogPositionDistance + 0.75f * (relCntrlPosDist * instance.distanceFactor));

			}
			LevelController.instance.shootIndicator.UpdateShootIndicatorPosition();
		}
	}

	public bool CheckGamepadUse()
	{
		var device = InControl.InputManager.ActiveDevice;
		if (device.Action1 || device.Action2 || device.Action3 || device.Action4 || device.DPadDown || device.DPadLeft|| 
			device.DPadRight || device.DPadUp || device.LeftStickX || device.LeftStickY || device.RightStickX || device.RightStickY)
		{
			SetUseGamepad(true);
			return true;
		}
		return false;
	}

	IEnumerator CheckForControllers()
	{
		while(true)
		{
			var controllers = Input.GetJoystickNames();
			if( !gamepadConnected && controllers.Length > 0 )
			{
				SetUseAnalogPad( false ); 
				useGamepad = true;
				gamepadConnected = true;

				if(MenuControllerParent.currentMenuController != null)
					MenuControllerParent.currentMenuController.ShowPopup( MenuControllerParent.MenuPopup.GAMEPADINFO );
			}
			else if( gamepadConnected && controllers.Length == 0 )
			{
				SetUseAnalogPad( true );
				useGamepad = false;
				gamepadConnected = false;
            }

			yield return new WaitForSeconds(1.0f);
		}
	}

	private void HandleKeyDefinitions()
	{
		// LEFT
		if (InControl.InputManager.ActiveDevice.LeftStickX.Value < -controllerAnalogPressThreshold)
		{
			if (!analogLeftPressed)
			{
				AnalogLeftWasPressed = true;
				analogLeftPressed = true;
			}
		}
		else if (InControl.InputManager.ActiveDevice.LeftStickX.Value > -controllerAnalogPressThreshold)
		{
			if (analogLeftPressed)
			{
				AnalogLeftWasReleased = true;
				analogLeftPressed = false;
			}
		}

		// RIGHT
		if (InControl.InputManager.ActiveDevice.LeftStickX.Value > controllerAnalogPressThreshold)
		{
			if (!analogRightPressed)
			{
				AnalogRightWasPressed = true;
				analogRightPressed = true;
			}
		}
		else if (InControl.InputManager.ActiveDevice.LeftStickX.Value < controllerAnalogPressThreshold)
		{
			if (analogRightPressed)
			{
				AnalogRightWasReleased = true;
				analogRightPressed = false;
			}
		}

		// UP
		if (InControl.InputManager.ActiveDevice.LeftStickY.Value > controllerAnalogPressThreshold)
		{
			if (!analogUpPressed)
			{
				AnalogUpWasPressed = true;
				analogUpPressed = true;
			}
		}
		else if (InControl.InputManager.ActiveDevice.LeftStickY.Value < controllerAnalogPressThreshold)
		{
			if (analogUpPressed)
			{
				AnalogUpWasReleased = true;
				analogUpPressed = false;
			}
		}

		// DOWN
		if (InControl.InputManager.ActiveDevice.LeftStickY.Value < -controllerAnalogPressThreshold)
		{
			if (!analogDownPressed)
			{
				AnalogDownWasPressed = true;
				analogDownPressed = true;
			}
		}
		else if (InControl.InputManager.ActiveDevice.LeftStickY.Value > -controllerAnalogPressThreshold)
		{
			if (analogDownPressed)
			{
				AnalogDownWasReleased = true;
				analogDownPressed = false;
			}
		}
	}
	private void ResetKeyDefinitions()
	{
		AnalogLeftWasReleased = false;
		AnalogRightWasReleased = false;
		AnalogUpWasReleased = false;
		AnalogDownWasReleased = false;
	}

	public static bool AnalogLeft
	{
		get
		{
			if (InControl.InputManager.ActiveDevice.LeftStickX.Value < -controllerAnalogPressThreshold)
			{
				return true;
			}
			return false;
		}
	}
	public static bool AnalogRight
	{
		get
		{
			if( InControl.InputManager.ActiveDevice.LeftStickX.Value > controllerAnalogPressThreshold )
			{
				return true;
			}
			return false;
		}
	}
	public static bool AnalogUp
	{
		get
		{
			if( InControl.InputManager.ActiveDevice.LeftStickY.Value > controllerAnalogPressThreshold)
			{
				return true;
			}
			return false;
		}
	}
	public static bool AnalogDown
	{
		get
		{
			if( InControl.InputManager.ActiveDevice.LeftStickY.Value < -controllerAnalogPressThreshold )
			{
				return true;
			}
			return false;
		}
	}

	public static float LeftStick
	{
		get
		{
			return InControl.InputManager.ActiveDevice.LeftStickX.Value;
		}
	}

	public static float RightStick
	{
		get
		{
			return InControl.InputManager.ActiveDevice.RightStickX.Value;
		}
	}


	public static bool ControlLeftWasReleased 
	{ 
		get 
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			if (InControl.InputManager.ActiveDevice.DPadLeft.WasReleased)
			{
				return true;
			}
			else if(Input.GetKeyUp(KeyCode.LeftArrow) || AnalogLeftWasReleased)
			{
				return true;
			}

			return false;
		}
	}
	
	public static bool ControlLeftIsPressed
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return (InControl.InputManager.ActiveDevice.DPadLeft.IsPressed
				|| Input.GetKey(KeyCode.LeftArrow) || AnalogLeft);
		}
	}

	
	public static bool ControlUpWasReleased
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			if (InControl.InputManager.ActiveDevice.DPadUp.WasReleased)
			{
				return true;
			}
			else if(Input.GetKeyUp(KeyCode.UpArrow) || AnalogUpWasReleased)
			{
				return true;
			}
			
			return false;
		}
	}
	
	public static bool ControlUpIsPressed
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return (InControl.InputManager.ActiveDevice.DPadUp.IsPressed
				|| Input.GetKey(KeyCode.UpArrow) || AnalogUp);
		}
	}

	public static bool ControlRightWasReleased
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			if (InControl.InputManager.ActiveDevice.DPadRight.WasReleased)
			{
				return true;
			}
			else if (Input.GetKeyUp(KeyCode.RightArrow) || AnalogRightWasReleased)
				return true;
			
			return false;
		}
	}
	
	public static bool ControlRightIsPressed 
	{ 
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return (InControl.InputManager.ActiveDevice.DPadRight.IsPressed
				|| Input.GetKey(KeyCode.RightArrow) || AnalogRight);
		}
	}

	public static bool ControlDownWasReleased
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			if (InControl.InputManager.ActiveDevice.DPadDown.WasReleased)
			{
				return true;
			}
			else if(Input.GetKeyUp(KeyCode.DownArrow) || AnalogDownWasReleased)
			{
				return true;
			}
			
			return false;
		}
	}

	public static bool ControlDownIsPressed 
	{ 
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return (InControl.InputManager.ActiveDevice.DPadDown.IsPressed
				|| Input.GetKey(KeyCode.DownArrow) || AnalogDown);
		}
	}


	public static bool ControlBack
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return (InControl.InputManager.ActiveDevice.Action2.WasPressed
				|| Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape));
		}
	}

	public static bool ControlEnterDown
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return (InControl.InputManager.ActiveDevice.Action1.WasPressed
				|| Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space));
		}
	}

	public static bool ControlEnterUp
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return InControl.InputManager.ActiveDevice.Action1.WasReleased
				|| Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space);
		}
	}
	

	public static bool GamepadYButton
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			if (InControl.InputManager.ActiveDevice.Action4.WasPressed)
			{
				return true;
			}
			return false;
		}
	}

	public static bool MenuHighscoreButton
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			if (InControl.InputManager.ActiveDevice.Action3.WasPressed)
			{
				return true;
			}
			return false;
		}
	}

	public static Vector2 scrollAxis
	{
		get
		{
			return new Vector2( GetScrollAxisX(), GetScrollAxisY() );
				
		}
	}

	public static float GetScrollAxisX()
	{
		float scrollAxis = 0f;

		if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
		{
			scrollAxis -= 0.2f;
		}
		if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
		{
			scrollAxis += 0.2f;
		}

		if (!useGamepad)
			return scrollAxis;

		return InControl.InputManager.ActiveDevice.RightStickX.Value * 0.5f + scrollAxis;
	}

	public static float GetScrollAxisY()
	{
		float scrollAxis = 0f;

		if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
		{
			scrollAxis -= 0.2f;
		}
		if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
		{
			scrollAxis += 0.2f;
		}

		if (!useGamepad)
			return scrollAxis;

		return InControl.InputManager.ActiveDevice.RightStickY.Value * 0.5f + scrollAxis;
	}

	public static bool GamepadShootButton
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return InControl.InputManager.ActiveDevice.Action1.WasPressed;
		}
	}

	public static bool GamepadBallResetButton
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return (InControl.InputManager.ActiveDevice.Action1.WasPressed || Input.GetKeyDown(KeyCode.Space)|| Input.GetKeyDown(KeyCode.Return));
		}
	}

	public static bool GamepadPauseButton
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return InControl.InputManager.ActiveDevice.Action2.WasPressed || Input.GetKeyDown(KeyCode.Escape);
		}
	}

	public static bool GamepadZoomButton
	{
		get
		{
			if (!ButtonBase.buttonsAllowed)
				return false;

			return InControl.InputManager.ActiveDevice.Action3.WasPressed;
		}
	}
	#endregion

	#endregion
}
