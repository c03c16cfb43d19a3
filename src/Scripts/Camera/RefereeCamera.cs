using UnityEngine;

/// \cond
public class RefereeCamera : WaypointCamera {
/// \endcond

	private bool camOnOriginalCamPosition = false;
	private CameraController cameraSelector;
	private CameraInfo prevCamValues = new CameraInfo();
	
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
		CameraInfo tempInfo1 = new CameraInfo();
		
		tempInfo1.targetPosition = _referee.transform.position;
		tempInfo1.targetZoom = 50.0f;
		tempInfo1.targetRotation = 0;
		tempInfo1.stayTime = 2.0f;
		tempInfo1.moveTime = 1.0f;
		
		tempInfo1.targetRotationAmplitude = 0;
		tempInfo1.useSlowmotion = false;
		
		// add to queue
		cameraQueue.Enqueue(tempInfo1);
		
		
		// --------------------
		// zoom back
		CameraInfo tempInfo2 = new CameraInfo();
		
		tempInfo2.targetPosition = startPos;
		tempInfo2.targetZoom = startFOV;
		tempInfo2.targetRotation = 0;
		tempInfo2.stayTime = 0.0f;
		tempInfo2.moveTime = 0.8f;
		
		tempInfo2.targetRotationAmplitude = 0;
		tempInfo2.useSlowmotion = false;
		
		// add to queue
		cameraQueue.Enqueue(tempInfo2);
		
		
		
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
	
	public void CancelCameraMovement()
	{
		cameraQueue.Clear();
		prevCamValues.targetPosition = LevelController.instance.ball.transform.position;
		prevCamValues.moveTime = 0;
		cameraQueue.Enqueue(prevCamValues);
	}
}
