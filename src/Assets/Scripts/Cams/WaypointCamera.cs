using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Moves the camera through a queue of waypoints. Each entry eases in over moveTime and is then
/// held until stayTime + moveTime has passed, at which point the next entry is dequeued.
/// </summary>
public abstract class WaypointCamera : ICameraBehaviour {

	protected Vector3 startPosition; 

	protected Vector3 targetPosition;

	[SerializeField] protected Vector3 cameraOffset = Vector3.zero;

	protected float startZoom;

	protected float targetZoom;

	protected float startRotation;

	protected float rotationAmplitude;
	protected float yBorderOffset = 1;
	protected float timer;
	protected float rotationTimer;

	protected float startFOV;

	protected Vector3 startPos;

	protected GameObject leftLevelBorderObject;
    protected GameObject rightLevelBorderObject;
	protected GameObject topLevelBorderObject;
	protected GameObject bottomLevelBorderObject;

	protected NormalCamera normalCam;

	protected bool animationInProgress;

	protected Queue<CameraInfo> cameraQueue = new Queue<CameraInfo>();

	protected class CameraInfo {

		public CameraInfo(Vector3 targetPosition, float targetZoom, float targetRotation, float targetRotationAmplitude, float stayTime, float moveTime, bool useSlowmotion)
		{
			this.targetPosition = targetPosition;
			this.targetZoom = targetZoom;
			this.targetRotation = targetRotation;
			this.targetRotationAmplitude = targetRotationAmplitude;
			this.stayTime = stayTime;
			this.moveTime = moveTime;
			this.useSlowmotion = useSlowmotion;
		}

		public CameraInfo()
		{}

		public Vector3 targetPosition { get; set; }
		public float targetZoom { get; set; }
		public float targetRotation { get; set; }
		public float targetRotationAmplitude { get; set; }
		public float stayTime { get; set; }
		public float moveTime { get; set; }
		public bool useSlowmotion { get; set; }
	}

	protected 
		void Awake () {
		leftLevelBorderObject = GameObject.Find("LeftLevelBorder");
		rightLevelBorderObject = GameObject.Find("RightLevelBorder");
		topLevelBorderObject = GameObject.Find("TopLevelBorder");
		bottomLevelBorderObject = GameObject.Find("BottomLevelBorder");
		normalCam = Camera.main.GetComponent<NormalCamera>();
	}

	protected 
		void Update () {
		CameraUpdate();

		// check if camera ended waypoint animation
		if(!animationInProgress) return;
		if(cameraQueue.Count == 0) return;
		// Returning while paused also stops the timers, so a pause does not shorten the current
		// waypoint.
		if(LevelController.instance.CompareCurrentState(LevelState.PAUSE)) return;

		// ResetValues runs before the dequeue so the next leg eases from where the camera actually
		// is, not from the previous leg's start.
		if(timer >= cameraQueue.Peek().stayTime + cameraQueue.Peek().moveTime) {
			timer = 0;
			ResetValues();
			cameraQueue.Dequeue();
			UpdateSlowMotion();
		}
		
		// end camera animation
		if(cameraQueue.Count == 0) {
			EndAction();
			return;
		}
		
		// update timers
		timer += SoccerUtilities.DT();
		rotationTimer += SoccerUtilities.DT();
		
		// apply rotation
		float rotationLerp = smooth(startRotation, cameraQueue.Peek().targetRotation,
                Mathf.Clamp(timer / cameraQueue.Peek().moveTime, 0, 1));
		// The amplitude approaches its target exponentially, at a rate of about 3 per second of
		// scaled time, independent of the moveTime easing.
		rotationAmplitude = Mathf.Lerp(rotationAmplitude, cameraQueue.Peek().targetRotationAmplitude, SoccerUtilities.DT() * 3);
		// The sine wobble sits on top of the eased base rotation. rotationTimer restarts at every
		// waypoint.
		transform.rotation = Quaternion.Euler (0f, 0f, rotationLerp + Mathf.Sin(rotationTimer * 3) * rotationAmplitude);
		
		// get target position
		targetPosition = cameraQueue.Peek().targetPosition;
		targetPosition += cameraOffset;

		// apply target zoom -> just change field of view
		GetComponent<Camera>().fieldOfView = smooth(startZoom, cameraQueue.Peek().targetZoom,
                                                    Mathf.Clamp(timer / cameraQueue.Peek().moveTime, 0, 1));
		
		
		// get screen width and height
		float screenWidth = ScreenInfo.GetScreenWidth();
		float screenHeight = ScreenInfo.GetScreenHeight();
		
		// get y value for the upper and the lower border
		float upperYBorder = topLevelBorderObject.transform.position.y - screenHeight / 2;
		// The borders are inset by half a screen so the visible area stays between the border
		// objects. The lower bound is additionally moved down by yBorderOffset.
		float lowerYBorder = bottomLevelBorderObject.transform.position.y + screenHeight / 2 - yBorderOffset;
		
		// get x value for the left and right border
		float leftXBorder = leftLevelBorderObject.transform.position.x + screenWidth / 2;
        float rightXBorder = rightLevelBorderObject.transform.position.x - screenWidth / 2 + 10;
		
		// keep target position inside the level borders
		targetPosition.x = Mathf.Clamp(targetPosition.x, leftXBorder, rightXBorder);
		targetPosition.y = Mathf.Clamp(targetPosition.y, lowerYBorder, upperYBorder);
		
		// lerp new position
		Vector3 newPosition = Vector3.zero;
		newPosition.x = smooth(startPosition.x, targetPosition.x, Mathf.Clamp(timer / cameraQueue.Peek().moveTime, 0, 1));
		newPosition.y = smooth(startPosition.y, targetPosition.y, Mathf.Clamp(timer / cameraQueue.Peek().moveTime, 0, 1));
		// z is fixed at -10 for every waypoint. The z of targetPosition and cameraOffset is never
		// used.
		newPosition.z = -10;
        // Only x is clamped again after easing. An eased y can still leave the borders if
        // startPosition was outside them.
        newPosition.x = Mathf.Clamp(newPosition.x, leftXBorder, rightXBorder);
		
		transform.position = newPosition;
	}

	protected 
		virtual void EndAction() {
		
		
	}

	protected 
		virtual void CameraUpdate() {}

	protected 
		float smooth(float from, float to, float t) {
		// Cosine ease with zero slope at both ends: t=0 gives from, t=0.5 the midpoint, t=1 gives
		// to.
		return Mathf.Lerp(from, to, 1f - ((Mathf.Cos(t * Mathf.PI) + 1) * .5f));
	}

	protected 
		void ResetValues() {
		rotationTimer = 0;
		startPosition = transform.position;
		// fieldOfView
		startZoom = Camera.main.fieldOfView;
		startRotation = transform.localEulerAngles.z;
		// localEulerAngles.z lies in [0,360). Mapping values above 180 to negatives makes the ease
		// take the short way: 350 becomes -10, so easing to 0 turns 10 degrees, not 350.
		if(startRotation > 180) startRotation -= 360;
	}

	protected 
		void UpdateSlowMotion() {
		// currently empty, do nothing
	}
}
