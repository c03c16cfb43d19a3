/*
 * Runs a camera sequence on a referee through the inherited waypoint queue: a move that zooms to
 * the referee and holds for two seconds, then a move back to the starting position and field of
 * view. Shooting and the game clock are stopped meanwhile. The first EndAction restores them and
 * queues one more move that brings back the zoom in use before the sequence, at the current
 * position; the next EndAction hands control back to the normal camera.
 */
using UnityEngine;

/// \cond
public class RefereeCamera : WaypointCamera {
/// \endcond

	private bool camOnOriginalCamPosition = false;
	private CameraController cameraSelector;
	private CameraInfo prevCamValues = new CameraInfo();
	
	/// <summary>
	/// Called at the start of each sequence, so the start position, field of view and end flag
	/// reflect the moment the referee camera begins.
	/// </summary>
	private void Init()
	{
		cameraSelector = GetComponent<CameraController>();
		
		yBorderOffset = 1f;
		
		startPos = Camera.main.transform.position;
		startFOV = Camera.main.fieldOfView;
		camOnOriginalCamPosition = false;
	}

	/// <summary>
	/// Starts the referee camera.
	/// </summary>
	/// <param name="_referee">_referee Controller.</param>
	/// <param name="_player">_player Controller.</param>
	public void StartRefereeCamera (Referee _referee, PlayerController _player) 
	{
		Init();
		
		LevelController.instance.SetShootAllowed(false);
		LevelInformation.instance.stopedGameTime = true;
		animationInProgress = true;
		ResetValues();
		
		prevCamValues.targetPosition = _referee.transform.position;
		
		// remember zoomamount
		if(normalCam.currentlyControllerZooming)
		{
			// While a timed zoom runs, its target is remembered rather than the half-way value,
			// and that zoom is stopped.
			prevCamValues.targetZoom = normalCam.controllerZoomTargetFOV;
			normalCam.InterruptCurrentlyControllerZooming();
		}
		else
		{
			prevCamValues.targetZoom = Camera.main.fieldOfView;
		}
		
		prevCamValues.targetRotation = transform.rotation.eulerAngles.z;
		
		prevCamValues.moveTime = 1.0f;
		prevCamValues.stayTime = 0f;
		
		prevCamValues.targetRotationAmplitude = 0f;
		prevCamValues.useSlowmotion = false;
		
		// --------------------
		// zoom on referee
		CameraInfo zoomOnReferee = new CameraInfo();
		
		zoomOnReferee.targetPosition = _referee.transform.position;
		zoomOnReferee.targetZoom = 50.0f;
		zoomOnReferee.targetRotation = 0;
		zoomOnReferee.stayTime = 2.0f;
		zoomOnReferee.moveTime = 1.0f;
		
		zoomOnReferee.targetRotationAmplitude = 0;
		zoomOnReferee.useSlowmotion = false;
		
		// add to queue
		cameraQueue.Enqueue(zoomOnReferee);
		
		
		// --------------------
		// zoom back
		CameraInfo zoomBack = new CameraInfo();
		
		zoomBack.targetPosition = startPos;
		zoomBack.targetZoom = startFOV;
		zoomBack.targetRotation = 0;
		zoomBack.stayTime = 0.0f;
		zoomBack.moveTime = 0.8f;
		
		zoomBack.targetRotationAmplitude = 0;
		zoomBack.useSlowmotion = false;
		
		// add to queue
		cameraQueue.Enqueue(zoomBack);
		
		
		
		UpdateSlowMotion();
	}
	
	public void StartEndAction()
	{
		EndAction();
	}

	protected override void EndAction()
	{
		LevelController.instance.SetShootAllowed(true);
		LevelInformation.instance.stopedGameTime = false;
		
		if(!camOnOriginalCamPosition)
		{
			camOnOriginalCamPosition = true;
			prevCamValues.targetPosition = transform.position;
			cameraQueue.Enqueue(prevCamValues);
		}
		else
		{
			cameraSelector.SwitchCameraType(CameraController.CameraType.NORMAL);
			
			normalCam.SetNewScreenBorders();
			normalCam.SetCurrentlyScrolling(false);
		}
	}
	
	/// <summary>
	/// Replaces whatever is queued with an instant move to the ball using the remembered zoom.
	/// </summary>
	public void CancelCameraMovement()
	{
		cameraQueue.Clear();
		prevCamValues.targetPosition = LevelController.instance.ball.transform.position;
		prevCamValues.moveTime = 0;
		cameraQueue.Enqueue(prevCamValues);
	}
}
