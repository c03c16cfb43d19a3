using UnityEngine;

/*
 * The Intro Camera zooms out at the beginning of the game to the overview camera position. It thereby flies over the entire stage, left to right.
 */
public class IntroCamera : WaypointCamera {
    
    private bool skippingEnabled;
    private bool skipped = false;
    
    //reference to the goal
    private Transform goalTransform;
    
    //camera component
    private CameraController cameraSelector;
    
    //Max Zoom for this level
    private float maxZoomThisLevel;
    
    //initialize params
    private void Init() {
        goalTransform = GameObject.FindGameObjectWithTag("Goal").transform;

        ResetValues();

        skippingEnabled = false;
        skipped = false;
        cameraSelector = CameraController.instance;

        float width = rightLevelBorderObject.transform.position.x - leftLevelBorderObject.transform.position.x;

        // Vertical field of view that shows the whole level width at the camera's distance, e.g.
        // width 40, aspect 2 and z -10 give 2 * atan(1), which is 90 degrees.
        maxZoomThisLevel =  2 * Mathf.Atan(width * 0.5f / GetComponent<Camera>().aspect / Mathf.Abs(GetComponent<Camera>().transform.position.z)) * Mathf.Rad2Deg ;
    }

    public void StartGoalCamera() {
        // Init clears skippingEnabled, so EnableSkipping only takes effect if it is called after
        // this.
        Init();
        
        //first targets the goal with an zoom in and short pause
		animationInProgress = true;
		WaypointCamera.CameraInfo zoomIn_pos = new WaypointCamera.CameraInfo();
		zoomIn_pos.targetPosition	= goalTransform.position;
		zoomIn_pos.targetZoom		= 50;
		zoomIn_pos.targetRotation	= 0;
		zoomIn_pos.stayTime          = 0.75f;
		zoomIn_pos.moveTime		    = 0;
		zoomIn_pos.targetRotationAmplitude = 0;
		zoomIn_pos.useSlowmotion     = false;

		cameraQueue.Enqueue(zoomIn_pos);
		
		//then: zoom out
		WaypointCamera.CameraInfo zoomOut = new WaypointCamera.CameraInfo();
		zoomOut.targetPosition = goalTransform.position;
		zoomOut.targetZoom = 65;
		zoomOut.targetRotation = 0;
		zoomOut.stayTime = 0;
		zoomOut.moveTime = 1;
		zoomOut.targetRotationAmplitude = 0;
		zoomOut.useSlowmotion = false;

		cameraQueue.Enqueue(zoomOut);
		
		//last: zoom out fully and pan to left border
		WaypointCamera.CameraInfo zoomOutFully = new WaypointCamera.CameraInfo();
		// Multiplying Vector3.right by x sets y and z to zero.
		zoomOutFully.targetPosition = Vector3.right * leftLevelBorderObject.transform.position.x;
		zoomOutFully.targetZoom = CheckZoomValue();
		zoomOutFully.targetRotation = 0;
		zoomOutFully.stayTime = 0f;
		// Pan time grows with the goal's x, e.g. a goal at x 20 takes 4 s and one at x 40 takes 8
		// s.
		zoomOutFully.moveTime = 4f * (goalTransform.position.x / 20f);
		zoomOutFully.targetRotationAmplitude = 0;
		zoomOutFully.useSlowmotion = false;

		cameraQueue.Enqueue(zoomOutFully);
		
		UpdateSlowMotion();
	}

    //skip the intro once, if skipping is enabled
    protected override void CameraUpdate() {
        // Skipping happens at most once. Pending waypoints are dropped and replaced by a 0.5 s
        // move to the final overview.
        if(!skipped && skippingEnabled) {
            //hardcore skip the current cameras
            cameraQueue.Clear();
            timer = 0;
            ResetValues();
            CameraInfo zoomOutFully = new CameraInfo();
            zoomOutFully.targetPosition = Vector3.right * leftLevelBorderObject.transform.position.x;
            zoomOutFully.targetZoom = CheckZoomValue();
            zoomOutFully.targetRotation = 0;
            zoomOutFully.stayTime = 0f;
            zoomOutFully.moveTime = 0.5f;
            zoomOutFully.targetRotationAmplitude = 0;
            zoomOutFully.useSlowmotion = false;

            cameraQueue.Enqueue(zoomOutFully);
            skipped = true;
        }

    }
    
    //we need to adapt the max zoom level to the border distance of this level
    private float CheckZoomValue() {
        
        // -1 means no zoom was stored, so the default of 65 is used.
        if(NormalCamera.camZoomBeforeLevelEnded == -1) {
            return 65;
        }
        
        // The stored zoom is capped so it never exceeds the view that fits this level's width.
        if(NormalCamera.camZoomBeforeLevelEnded > maxZoomThisLevel){
            return maxZoomThisLevel;
        }
        else {
            return NormalCamera.camZoomBeforeLevelEnded;
        }
    }

    //End the action by switching the camera to the normal gameplay cam
    protected override void EndAction() {
        cameraSelector.SwitchCameraType(CameraController.CameraType.NORMAL);
    }

    public void EnableSkipping() {
        skippingEnabled = true;
    }

    public void DisableSkipping() {
        skippingEnabled = false;
    }
}
