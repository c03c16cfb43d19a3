/*
 * Drives the in-game camera: it keeps the view inside the rectangle set by four level border
 * objects and follows the ball. It also lets the player pan and change the field of view by mouse
 * wheel, timed requests or a two-finger pinch. Awake reads the borders, derives the widest field
 * of view that still fits the level width, and restores a field of view kept in a static by an
 * earlier instance. When the level state allows, each Update handles wheel input, any timed zoom
 * and pinch detection. It then runs manual scrolling or pinch zoom, ball tracking when neither is
 * active, and the off-screen enemy indicator.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class NormalCamera : ICameraBehaviour
{
	/// <summary>
	/// Horizontal span between the left and right border objects, set in Awake; it caps how far the
	/// camera may zoom out, and ZoomAndReposition stops widening once the view is this wide.
	/// </summary>
	private	float levelWidth =-1;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the static ApplyNewScreenBorders goes through it, so
	/// that method needs a live camera.
	/// </summary>
	public static NormalCamera instance;
	private Camera myCamera;
	private Transform myTransform;
	private Transform ball;

	public float xMargin = 1f;		// Distance in the x axis the player can move before the camera follows.
	public float yMargin = 1f;		// Distance in the y axis the player can move before the camera follows.
	public float xSmooth = 8f;		// How smoothly the camera catches up with it's target movement in the x axis.
	public float ySmooth = 8f;		// How smoothly the camera catches up with it's target movement in the y axis.

	public float xOffset = 0f;
	public float yOffset = 0f;

	/// <summary>
	/// Limits for the camera centre, not the view edges: each level border moved inward by half the
	/// visible width or height, so the view edge rests on the level border when the centre sits on
	/// one of these.
	/// </summary>
	private float leftBorder = 0f;
	private float rightBorder = 0f;
	private float bottomBorder = 0f;
	private float topBorder = 0f;

	/// <summary>
	/// World coordinates of the four border objects, read in Awake; the bottom one is stored one
	/// unit below its object.
	/// </summary>
	private float levelBorderLeft = 0f;
	private float levelBorderRight = 0f;
	private float levelBorderTop = 0f;
	private float levelBorderBottom = 0f;

	private float screenWidth;
	private float screenHeight;

	/// <summary>
	/// True while manual scrolling holds the camera; Update skips TrackPlayer as long as it is set.
	/// </summary>
	public bool currentlyScrolling { get; private set; }
	/// <summary>
	/// Seconds left before a manual scroll ends; ScrollCamera sets 1.5 and HandleScrollingReset
	/// counts it down.
	/// </summary>
	public float scrollResetTimer { get; private set; }
	private bool scrollingBlocked = false;

	
	// Zooming
	public bool zoomingInited { get; private set; }
	public float zoomFactor { get; private set; }
	/// <summary>
	/// False until the first pinch frame has captured its baseline distance, field of view and
	/// positions; cleared when either finger lifts.
	/// </summary>
	private bool zoomInit = false;
	private bool currentlyZooming = false;
	/// <summary>
	/// Finger distance at the pinch baseline, measured in screen fractions (x divided by width, y
	/// by height), so the zoom rate is the same at any resolution.
	/// </summary>
	private float zoomStartDistance;
	private float zoomStartCamFOV;
	private float zoomFactorEnd;
	private Vector2 touchCenter;
	private Vector3 zoomTargetPosition;
	private Vector3 zoomStartCamPosition;
	private Vector2 touchPos0;
	private Vector2 touchPos0_prev;
	private Vector2 touchPos1;
	private Vector2 touchPos1_prev;
	private Vector2 touchCenter_prev;

	private EnemyOutIndicator enemyOutIndicator;


	// Actionbutton zooming
	public float controllerZoomTargetFOV { get; private set; }
	public bool currentlyControllerZooming { get; private set; }
	private float controllerZoomStartFOV;
	private float controllerZoomTimer;
	private float controllerZoomTime;
	/// <summary>
	/// Lower end of the pair toggled by ToggleZoomStep; the upper end is set to MAX_ZOOM in Awake.
	/// </summary>
	private float controllerZoomMinFov = 65f;
	private float controllerZoomMaxFov;
	/// <summary>
	/// Field of view cap: the smaller of the level-fit value from SetMaxZoomThisLevel and
	/// MAX_ZOOM_FOV, e.g. min(53.13, 85) = 53.13.
	/// </summary>
	private float MAX_ZOOM
	{
		get {
			return Mathf.Min(maxZoomThisLevel,MAX_ZOOM_FOV);
		}
	}
	private float maxZoomThisLevel;


	/// <summary>
	/// Written every LateUpdate and read in Awake, so the field of view carries into the next
	/// camera instance; -1 means nothing has been stored yet.
	/// </summary>
	public static float camZoomBeforeLevelEnded = -1;

	/// <summary>
	/// Computes the centre limits from the current visible size and parks the camera at the
	/// bottom-left limit, a hair above the bottom one. For a left border at -20 and a view 16 units
	/// wide, leftBorder is -20 + 8 = -12.
	/// </summary>
	private void InitBorders()
	{
		screenWidth = ScreenInfo.GetScreenWidth();
		screenHeight = ScreenInfo.GetScreenHeight();
		
		// A zero width means no screen size is available yet; borders and position are then left
		// untouched.
		if(screenWidth != 0)
		{
			topBorder = levelBorderTop - screenHeight*0.5f;
			bottomBorder = levelBorderBottom + screenHeight*0.5f;
			leftBorder = levelBorderLeft + screenWidth*0.5f;
			rightBorder = levelBorderRight - screenWidth*0.5f;

			transform.position = new Vector3(leftBorder,bottomBorder+0.001f,transform.position.z);
		}
	}
	
	/// <summary>
	/// Same border arithmetic as InitBorders without moving the camera; anything that changes the
	/// field of view must call it, since the visible size drives all four limits.
	/// </summary>
	public void SetNewScreenBorders()
	{
		screenWidth = ScreenInfo.GetScreenWidth();
		screenHeight = ScreenInfo.GetScreenHeight();

		topBorder = levelBorderTop - screenHeight*0.5f;
		bottomBorder = levelBorderBottom + screenHeight*0.5f;
		leftBorder = levelBorderLeft + screenWidth*0.5f;
		rightBorder = levelBorderRight - screenWidth*0.5f;
	}

	/// <summary>
	/// Reapplies the limits whenever the component is enabled, relying on Awake having set instance
	/// first.
	/// </summary>
	void OnEnable()
	{
		ApplyNewScreenBorders();
	}

	void Awake()
	{
		instance = this;
		myCamera = GetComponent<Camera>();
		myTransform = transform;
		zoomFactor = 1f;
		// Awake needs an EnemyOutIndicator object, an object tagged Ball and the four border
		// objects to exist in the scene.
		enemyOutIndicator = GameObject.Find("EnemyOutIndicator").GetComponent<EnemyOutIndicator>();
		ball = GameObject.FindWithTag("Ball").transform;

		GameObject leftLevelBorderObject = GameObject.Find("LeftLevelBorder");
		GameObject rightLevelBorderObject = GameObject.Find("RightLevelBorder");
		GameObject bottomLevelBorderObject = GameObject.Find("BottomLevelBorder");
		GameObject topLevelBorderObject = GameObject.Find("TopLevelBorder");

		levelBorderLeft = leftLevelBorderObject.transform.position.x;
		levelBorderRight = rightLevelBorderObject.transform.position.x;
		levelBorderTop = topLevelBorderObject.transform.position.y;
		levelBorderBottom = bottomLevelBorderObject.transform.position.y - 1f;

		levelWidth = levelBorderRight - levelBorderLeft;
		
		// determine the zoom
		SetMaxZoomThisLevel();
		// The upper zoom step follows the level fit, so ToggleZoomStep never shows more than the
		// level width.
		controllerZoomMaxFov = MAX_ZOOM;


		// check zoom from end-game-animation
		if (camZoomBeforeLevelEnded != -1)
		{
			// A stored zoom from a wider level is capped to what fits this one.
			if (camZoomBeforeLevelEnded > MAX_ZOOM)
			{
				myCamera.fieldOfView = MAX_ZOOM;
			}
			else
			{
				myCamera.fieldOfView = camZoomBeforeLevelEnded;
			}
		}

		// Borders are computed after the field of view is final, since the visible size depends on
		// it.
		InitBorders();
		
		EnableScrolling();
	}
	/// <summary>
	/// Vertical field of view at which the visible width equals the level width: half the level
	/// width over the aspect gives the half height, and the angle follows from that over the camera
	/// distance. Width 20, aspect 2 and distance 10 give 2·atan(0.5) ≈ 53.13 degrees.
	/// </summary>
	public void SetMaxZoomThisLevel()
	{
		// for non-square screens, the width has to be used
		maxZoomThisLevel = 2f * Mathf.Atan((levelWidth * 0.5f) / myCamera.aspect / Mathf.Abs(myTransform.position.z))*Mathf.Rad2Deg;
	}

	/// <summary>
	/// Switches between the two zoom steps by exact comparison; from a value in between it goes to
	/// the nearer step. With steps 65 and 80 and a current 70, 70-65 = 5 is less than 80-70 = 10,
	/// so it zooms to 65.
	/// </summary>
	public void ToggleZoomStep()
	{
		float current = myCamera.fieldOfView;

		if(current == controllerZoomMinFov)
		{
			RequestZoomTo(controllerZoomMaxFov);
		}
		else if(current == controllerZoomMaxFov)
		{
			RequestZoomTo(controllerZoomMinFov);
		}
		else if(current-controllerZoomMinFov < controllerZoomMaxFov-current)
		{
			RequestZoomTo(controllerZoomMinFov);
		}
		else
		{
			RequestZoomTo(controllerZoomMaxFov);
		}


	}

	public void RequestZoomTo(float targetZoom)
	{
		RequestZoomTo(targetZoom,1f);
	}

	/// <summary>
	/// Starts a timed field of view change that ExecuteControllerZoom advances each frame; while
	/// one runs, further requests are ignored until it ends or is interrupted. The duration is the
	/// change in degrees over 30, times zoomTimeFactor: 60 to 80 takes 20/30 ≈ 0.67 s at factor 1
	/// and about 0.33 s at 0.5.
	/// </summary>
	public void RequestZoomTo(float targetZoom, float zoomTimeFactor)
	{
		if(!currentlyControllerZooming)
		{
			// Ends any manual scroll so ball tracking works during the zoom.
			ResetScrollingTimer();
			EnableScrolling();
			
			currentlyControllerZooming = true;
			controllerZoomStartFOV = myCamera.fieldOfView;
			controllerZoomTargetFOV = targetZoom;
			controllerZoomTimer = 0f;
			
			// calc amount of time with a desired speed
			controllerZoomTime = Mathf.Abs(myCamera.fieldOfView-targetZoom) / 30f * zoomTimeFactor;
		}
	}

	/// <summary>
	/// Interpolates linearly from the start to the target over controllerZoomTime; the last frame
	/// sets the target exactly and ends the zoom. A zero duration, when start and target match,
	/// finishes on the first frame.
	/// </summary>
	private void ExecuteControllerZoom()
	{
		controllerZoomTimer += Time.deltaTime;

		if(controllerZoomTimer >= controllerZoomTime)
		{
			ZoomAndReposition(controllerZoomTargetFOV);
			currentlyControllerZooming = false;
		}
		else
		{
			ZoomAndReposition(Mathf.Lerp(controllerZoomStartFOV,controllerZoomTargetFOV,controllerZoomTimer/controllerZoomTime));
			// Also tracks the ball on the in-between frames.
			TrackPlayer();
		}
	}

	public void InterruptCurrentlyControllerZooming()
	{
		currentlyControllerZooming = false;
	}

	/// <summary>
	/// Sets the field of view, then recomputes the limits and clamps the position. The horizontal
	/// angle comes from the vertical one and the aspect, and half the visible width is the camera
	/// distance times the tangent of half that angle.
	/// </summary>
	private void ZoomAndReposition(float newZoom)
	{
		float rad = newZoom * Mathf.Deg2Rad;
		float h = 2f * Mathf.Atan(Mathf.Tan(rad / 2f) * myCamera.aspect);  // calculate the horizontal angle of the camera
		float horizontal = Mathf.Abs(transform.position.z) * Mathf.Tan(h / 2f) ;  // calculate the horizontal width
		float vertical = Mathf.Abs(transform.position.z) * Mathf.Tan(rad / 2f);  // calculate the vertical height
	
		// make sure the camera will stop zooming when level width is reached
		if(horizontal*2f >= levelWidth)
		{
			// Once the full visible width reaches the level width, the zoom snaps to MAX_ZOOM and
			// the pinch baseline is reset to the current finger distance and MAX_ZOOM, so later
			// finger movement is measured from this point.
			zoomStartDistance = Vector2.Distance(	new Vector2(touchPos0.x/Screen.width,touchPos0.y/Screen.height),
													new Vector2(touchPos1.x/Screen.width,touchPos1.y/Screen.height));
			zoomStartCamFOV = MAX_ZOOM;
			newZoom = MAX_ZOOM;
		}

		myCamera.fieldOfView = newZoom;
		SetNewScreenBorders();
		ClampPosition();
	}



	/// <summary>
	/// Static shortcut for code without a reference: recomputes the limits for the current field of
	/// view and clamps the camera.
	/// </summary>
	public static void ApplyNewScreenBorders()
	{
		instance.SetNewScreenBorders();
		instance.ClampPosition();
	}
	/// <summary>
	/// Keeps the centre between the limits. Left is tested first, so a view wider than the level
	/// ends at leftBorder. When bottomBorder exceeds topBorder, a position above topBorder is left
	/// as it is and one at or below it is raised to bottomBorder.
	/// </summary>
	public void ClampPosition()
	{
		if(transform.position.x < leftBorder)
		{
			transform.position = new Vector3(leftBorder,transform.position.y,transform.position.z);
		}
		else if(transform.position.x > rightBorder)
		{
			transform.position = new Vector3(rightBorder,transform.position.y,transform.position.z);
		}

		if(transform.position.y > topBorder)
		{
			bool notEnoughVerticalSpace = bottomBorder - topBorder > 0f;

			if(!notEnoughVerticalSpace) 
			{
				transform.position = new Vector3(transform.position.x,topBorder,transform.position.z);
			}
		}
		else if(transform.position.y < bottomBorder)
		{
			transform.position = new Vector3(transform.position.x,bottomBorder,transform.position.z);
		}
		
	}

	/// <summary>
	/// Runs on the frame a second finger lands: drops any manual scroll and timed zoom and resets
	/// the relative analog pad.
	/// </summary>
	void InitZooming()
	{
		zoomingInited = true;
		ResetScrollingTimer();
		InterruptCurrentlyControllerZooming();
		
		Singleton<HudAnalogPadRelative>.Instance.ResetPad();
	}


	void Update()
	{
		if(canScrollInCurrentState)
		{
			// A positive wheel axis lowers the field of view by 70 degrees per axis unit: at 60
			// degrees an axis value of 0.1 asks for 53. The target is clamped to
			// MIN_ZOOM_FOV..MAX_ZOOM and reached at double speed.
			if (Input.GetAxis("Mouse ScrollWheel") != 0)
			{
				int multiplyValue = 70;

				if(myCamera.fieldOfView + (-1 * Input.GetAxis("Mouse ScrollWheel")) * multiplyValue > MAX_ZOOM)
				{
					RequestZoomTo(MAX_ZOOM ,0.5f);
				}
				else if(myCamera.fieldOfView + (-1 * Input.GetAxis("Mouse ScrollWheel")) * multiplyValue < MIN_ZOOM_FOV)
				{
					RequestZoomTo(MIN_ZOOM_FOV ,0.5f);
				}
				else
				{
					RequestZoomTo(myCamera.fieldOfView + (-1 * Input.GetAxis("Mouse ScrollWheel")) * multiplyValue ,0.5f);
				}

			}
			
			if(currentlyControllerZooming)
			{
				ExecuteControllerZoom();
			}
			
			// && binds tighter than ||, so a pinch starts when finger 1 goes down while finger 0
			// is held, or when both go down on the same frame.
			if(!zoomingInited && (InputController.Touching(0) && InputController.TouchDown(1) || InputController.TouchDown(0) && InputController.TouchDown(1)))
			{
				InitZooming();
			}
			else if(zoomingInited)
			{
				// Lifting either finger ends the pinch; zoomInit is cleared so the next pinch
				// captures a new baseline.
				if(InputController.TouchUp(0) || InputController.TouchUp(1))
				{
					zoomingInited = false;
					zoomInit = false;
				}
			}
			
			// DisableScrolling blocks manual scrolling and pinch zoom, but not ball tracking,
			// wheel or timed zoom.
			if(!scrollingBlocked)
			{
				if(!zoomingInited)
				{
					Scrolling();
					HandleScrollingReset();
				}
				else if(zoomingInited)
				{
					ZoomingTouch();
				}
			}
			
			if(!currentlyScrolling && !zoomingInited)
			{
				// standard
				TrackPlayer();
			}
			
			HandleEnemyOutIndicator();
		}
	}
	
	/// <summary>
	/// Runs only when exactly one enemy remains. The enemy counts as visible if it overlaps the
	/// view rectangle built from the stored screen size, with half a unit of horizontal padding and
	/// up to 1.8 units below the view bottom; otherwise the indicator is pointed at its position,
	/// and it is disabled when the enemy is visible.
	/// </summary>
	void HandleEnemyOutIndicator()
	{
		if(LevelController.instance.enemies.Count == 1)
		{
			// search for out of screen enemies
			GameObject out_of_screen_enemy = null;
			for(int i = 0;i < LevelController.instance.enemies.Count;i++)
			{
				if(LevelController.instance.enemies[i] != null)
				{
					if(	(LevelController.instance.enemies[i].transform.position.x-0.5f <= transform.position.x + screenWidth/2) 		&&
						(LevelController.instance.enemies[i].transform.position.x+0.5f >= transform.position.x - screenWidth/2) 	&&
						(LevelController.instance.enemies[i].transform.position.y <= transform.position.y + screenHeight/2) 		&&
						(LevelController.instance.enemies[i].transform.position.y + 1.8f >= transform.position.y - screenHeight/2))
					{
						// enemy on screen, check the next one
						continue;
					}
					else
					{
						// enemy out of screen
						out_of_screen_enemy = LevelController.instance.enemies[i].gameObject;
						
						// continue with the found out of screen enemy
						break;
					}
				}
			}
			
			// start enemy out indicator if a out of screen enemy is found
			if(out_of_screen_enemy != null)
			{
				enemyOutIndicator.Enable(out_of_screen_enemy.transform.position);
			}
			else
			{
				enemyOutIndicator.Disable();
			}
		}
	}
	
	/// <summary>
	/// Ends a manual scroll when its timer runs out, also clearing currentlyZooming. In the
	/// relative mouse control state the timer is zeroed as soon as the right button is neither
	/// held, pressed nor released this frame, so the scroll ends at once; in other states it counts
	/// down from 1.5 s.
	/// </summary>
	void HandleScrollingReset()
	{
		// reset scrolling
		if(currentlyScrolling)
		{
			if(!InputController.CompareControlState(ControlState.MOUSE_RELATIVE))
			{
				scrollResetTimer -= Time.deltaTime;
			}
			else
			{
				if(!Input.GetMouseButton(1) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonUp(1))
				{
					scrollResetTimer = 0f;
				}
			}
			
			if(scrollResetTimer <= 0f)
			{
				currentlyScrolling = false;
				currentlyZooming = false;
			}
		}
	}

	/// <summary>
	/// Records the final field of view of every frame for the next Awake.
	/// </summary>
	void LateUpdate()
	{
		camZoomBeforeLevelEnded = myCamera.fieldOfView;
	}

	private void Scrolling()
	{
		if(InputController.scrollAxis != Vector2.zero)
		{
			// Scroll input is scaled by 0.5, SoccerUtilities.iDT and 60 before being applied as a
			// local translation.
			ScrollCamera(InputController.scrollAxis*0.5f*SoccerUtilities.iDT*60f);
		}
	}

	/// <summary>
	/// Moves the camera along its local axes and marks it as scrolling, which suspends ball
	/// tracking. Unless noCamStayTime is set, tracking can resume 1.5 s after the last call; pinch
	/// code passes clampPosition false because ZoomAndReposition clamps afterwards.
	/// </summary>
	void ScrollCamera(Vector2 scrollValue, bool clampPosition = true, bool noCamStayTime = false)
	{
		currentlyScrolling = true;

		if(!noCamStayTime)
		{
			scrollResetTimer = 1.5f;
		}
		
		transform.Translate(scrollValue);
		
		if(clampPosition)
		{
			ClampPosition();
		}

	}

	/// <summary>
	/// Handles one pinch frame. The first frame stores the baseline: finger distance, field of
	/// view, camera position and the world point under the finger midpoint. Later frames pan so the
	/// content under the midpoint follows the fingers, then derive the field of view from the
	/// change in finger distance.
	/// </summary>
	private void ZoomingTouch()
	{
		currentlyZooming = true;

		if(zoomInit)
		{
			// Last frame's touches are kept before new ones are read, so the pan compares
			// consecutive frames.
			touchPos0_prev = touchPos0;
			touchPos1_prev = touchPos1;
			touchCenter_prev = touchCenter;
		}
		
		touchPos0 = InputController.TouchPosition(0);
		touchPos1 = InputController.TouchPosition(1);
		touchCenter = Vector2.Lerp(touchPos0,touchPos1,0.5f);
			
		if(!zoomInit)
		{
			touchPos0_prev = touchPos0;
			touchPos1_prev = touchPos1;
			touchCenter_prev = touchCenter;
			
			zoomStartDistance = Vector2.Distance(	new Vector2(touchPos0.x/Screen.width,touchPos0.y/Screen.height),
			                                      	new Vector2(touchPos1.x/Screen.width,touchPos1.y/Screen.height));
			zoomStartCamFOV = myCamera.fieldOfView;
			zoomStartCamPosition = myTransform.position;
			zoomTargetPosition = SoccerUtilities.ScreenToWorldPoint2D(touchCenter);
			
			zoomInit = true;
		}
		else
		{
			// Negated difference of the world points under the midpoint now and last frame; moving
			// the camera by it keeps the content under the fingers.
			Vector2 tempTouchCenter = SoccerUtilities.ScreenToWorldPoint2D(touchCenter);
			Vector2 deltaCenter = (tempTouchCenter-SoccerUtilities.ScreenToWorldPoint2D(touchCenter_prev))*-1f;
			
			Vector2 posBeforeScrolling = myTransform.position;
			ScrollCamera(deltaCenter,false);
			
			// The baseline position shifts by the same pan, so the interpolation below stays
			// relative to the panned view.
			zoomStartCamPosition = zoomStartCamPosition + (myTransform.position-(Vector3)posBeforeScrolling);
			zoomTargetPosition = SoccerUtilities.ScreenToWorldPoint2D(touchCenter);
	
			// smooth zooming by finger distance change
			float currentDist = Vector2.Distance(	new Vector2(touchPos0.x/Screen.width,touchPos0.y/Screen.height),
			                                     	new Vector2(touchPos1.x/Screen.width,touchPos1.y/Screen.height));
			// Spreading the fingers lowers the field of view: a baseline of 60 degrees at distance
			// 0.3 and a current distance of 0.5 give 60 + (0.3-0.5)·70 = 46.
			float zoom = zoomStartCamFOV + ((zoomStartDistance-currentDist))*70f;
			// Local weight for interpolating from the baseline position toward the pinch point; a
			// distance change of 0.2 moves 20 % of the way.
			float zoomFactor = Mathf.Abs(currentDist-zoomStartDistance);
			
			// At either limit the baseline moves to the current distance, field of view and
			// position, so reversing the fingers responds at once instead of first undoing the
			// overshoot; the pinch-point pan is skipped on such frames.
			if(zoom < MIN_ZOOM_FOV)
			{
				zoom = MIN_ZOOM_FOV;
				zoomStartDistance = currentDist;
				zoomStartCamFOV = zoom;
				zoomStartCamPosition = myTransform.position;
			}
			else if(zoom > MAX_ZOOM)
			{
				zoom = MAX_ZOOM;
				zoomStartDistance = currentDist;
				zoomStartCamFOV = zoom;
				zoomStartCamPosition = myTransform.position;
			}
			else
			{
				// interpolated 
				ScrollCamera(Vector2.Lerp(zoomStartCamPosition,zoomTargetPosition,zoomFactor)-(Vector2)myTransform.position,false);
			}
			
			ZoomAndReposition(zoom);
		}
	}

	private void OnDrawGizmos()
	{
	}



	public void DisableScrolling()
	{
		scrollingBlocked = true;
	}
	public void EnableScrolling()
	{
		scrollingBlocked = false;
		scrollResetTimer = 0f;
		currentlyScrolling = false;
	}

	public void ResetScrollingTimer()
	{
		scrollResetTimer = 0f;
		currentlyScrolling = false;
	}

	private void OnDestroy() {
		instance = null;
	}


	/// <summary>
	/// Moves toward the ball only on axes where it is farther than the margin, covering
	/// xSmooth·deltaTime of the gap per frame (8/60 ≈ 13 % at 60 fps) toward the ball position
	/// clamped to the limits; the offsets are applied after.
	/// </summary>
	void TrackPlayer()
	{
		// By default the target x and y coordinates of the camera are it's current x and y coordinates.
		float targetX = transform.position.x;
		float targetY = transform.position.y;

		// If the player has moved beyond the x margin...
		if(Mathf.Abs(transform.position.x - ball.position.x) > xMargin)
		{
			// ... the target x coordinate should be a Lerp between the camera's current x position and the player's current x position.
			targetX = Mathf.Lerp(transform.position.x, Mathf.Clamp(ball.position.x, leftBorder, rightBorder), xSmooth * Time.deltaTime);
		}
		
		// If the player has moved beyond the y margin...
		if(Mathf.Abs(transform.position.y - ball.position.y) > yMargin)
		{
			// ... the target y coordinate should be a Lerp between the camera's current y position and the player's current y position.
			targetY = Mathf.Lerp(transform.position.y, Mathf.Clamp(ball.position.y, bottomBorder, topBorder), ySmooth * Time.deltaTime);
		}

		targetX = scrollPositionX(targetX);
		targetY = scrollPositionY(targetY);

		transform.position = new Vector3(targetX, targetY, transform.position.z);
	}

	/// <summary>
	/// Only the sign of xOffset matters: negative pulls the target toward leftBorder, positive
	/// toward rightBorder, zero leaves it as is. Each call covers xSmooth·0.85·SoccerUtilities.DT()
	/// of the gap.
	/// </summary>
	float scrollPositionX(float targetX)
	{
		float border = targetX;

		if(xOffset == 0f)
		{
			// no need to scroll
			return targetX;
		}
		else if(xOffset < 0f)
		{
			// scroll to the left
			border = leftBorder;
		}
		else if(xOffset > 0f)
		{
			// scroll to the right
			border = rightBorder;
		}

		return Mathf.Lerp(targetX,border,xSmooth*0.85f*SoccerUtilities.DT());
	}

	/// <summary>
	/// Same as scrollPositionX on the vertical axis, using bottomBorder and topBorder.
	/// </summary>
	float scrollPositionY(float targetY)
	{
		float border = targetY;


		if(yOffset == 0f)
		{
			return targetY;
		}
		else if(yOffset < 0f)
		{
			border = bottomBorder;
		}
		else if(yOffset > 0f)
		{
			border = topBorder;
		}

		return Mathf.Lerp(targetY,border,ySmooth*0.85f*SoccerUtilities.DT());
	}


	/// <summary>
	/// False in the game over, goal, pause and intro states; Update then does nothing, so the
	/// camera holds still and reads no input.
	/// </summary>
	public bool canScrollInCurrentState
	{
		get
		{
			return LevelController.CurrentState != LevelState.GAMEOVER && LevelController.CurrentState != LevelState.GOAL && LevelController.CurrentState != LevelState.PAUSE &&
				LevelController.CurrentState != LevelState.INTRO;
		}
	}

	public void SetCurrentlyScrolling(bool _value)
	{
		currentlyScrolling = _value;
	}
	
	/// <summary>
	/// Starts a manual scroll lasting the given number of seconds, suspending ball tracking
	/// meanwhile.
	/// </summary>
	public void SetScrollingResetCounter(float scrollResetTime)
	{
		scrollResetTimer = scrollResetTime;
		currentlyScrolling = true;
	}




	/// <summary>
	/// Wheel and pinch zoom stay within 40 and MAX_ZOOM; 85 is the cap even when the level would
	/// allow a wider view.
	/// </summary>
	public const float MIN_ZOOM_FOV = 40f;
	public const float MAX_ZOOM_FOV = 85f;
}
