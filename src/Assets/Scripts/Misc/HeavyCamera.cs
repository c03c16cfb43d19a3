/*
 * Centres the camera on a heavy enemy and then brings it back, with shooting and the level clock
 * paused. StartHeavyCamera saves the current zoom, or the pending controller zoom target, and
 * queues a zoom-in waypoint followed by a return waypoint. EndAction, which the inherited camera
 * invokes, turns shooting and the clock back on each time. On its first call it queues the return
 * waypoint once more; on the next call it switches back to the normal camera.
 */
using UnityEngine;

/*
* This camera follows the trigger, that the ball hit.
* Class inherits from WaypointCam!
*/
public class HeavyCamera : WaypointCamera {

    private bool wasScrolling = false;

    private WaypointCamera.CameraInfo prevCamValues;

    private CameraController cameraSelector;

    private bool camOnOriginalCamPosition = false;

    private void Init() {

        //Get the Selector
        cameraSelector = GetComponent<CameraController>();

        startFOV = Camera.main.fieldOfView;
        startPos = Camera.main.transform.position;

        camOnOriginalCamPosition = false;
        wasScrolling = false;
        // Scrolling counts only when the reset timer is exactly 1.5, the same value EndAction
        // later writes back through SetScrollingResetCounter.
        if(normalCam.currentlyScrolling && normalCam.scrollResetTimer == 1.5f) {
            wasScrolling = true;
        }
    }

    //On Trigger stats, the kamera is following the trigger
    public void StartHeavyCamera(EnemyHeavy _heavy)
    {

        Init();
        LevelController.instance.SetShootAllowed(false);
        LevelInformation.instance.stopedGameTime = true;

        animationInProgress = true;
        //Reset all Values

        ResetValues();
		Init();
		 
        animationInProgress = true;
		
		ResetValues();
		
		prevCamValues = new CameraInfo();
		// The return waypoint starts out at the enemy's position. EndAction replaces that with the
		// camera's position at that moment, unless the player was scrolling.
		prevCamValues.targetPosition = _heavy.transform.position;
		// A controller zoom still in progress is stopped and its target FOV is kept, so the return
		// goes to the zoom the player was heading for rather than a half-finished value.
		if(normalCam.currentlyControllerZooming) {
		            prevCamValues.targetZoom = normalCam.controllerZoomTargetFOV;
		    
		            normalCam.InterruptCurrentlyControllerZooming();
		        } else {
		            prevCamValues.targetZoom = Camera.main.fieldOfView;
		        }
		prevCamValues.targetRotation = transform.rotation.eulerAngles.z;
		prevCamValues.moveTime = 0.5f;
		prevCamValues.stayTime = 0f;
		prevCamValues.targetRotationAmplitude = 0;
		prevCamValues.useSlowmotion = false;
		
		WaypointCamera.CameraInfo zoomIn = new CameraInfo(_heavy.transform.position, 50, 0, 0, 0.5f, 0.5f, false);
		
		cameraQueue.Enqueue(zoomIn);
		cameraQueue.Enqueue(prevCamValues);
    }

    protected override void EndAction() {
        LevelController.instance.SetShootAllowed(true);
        LevelInformation.instance.stopedGameTime = false;

        // This flag splits EndAction into two phases: the first call re-queues the saved view and
        // the second hands control back. ResetValues-free Init clears the flag, so each new
        // StartHeavyCamera starts again at phase one.
        if(!camOnOriginalCamPosition) {
            camOnOriginalCamPosition = true;
            if(!wasScrolling) {
                prevCamValues.targetPosition = transform.position;
            }
            cameraQueue.Enqueue(prevCamValues);

        }
        else {
            cameraSelector.SwitchCameraType(CameraController.CameraType.NORMAL);
            if(wasScrolling) {
                normalCam.SetScrollingResetCounter(1.5f);
            }
            normalCam.SetNewScreenBorders();
        }
    }
}
