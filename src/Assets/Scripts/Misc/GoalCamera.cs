/*
 * When started, hides a list of objects and the HUD, then queues two waypoints at the goal's
 * position for the inherited camera queue to play through. Once that queue runs empty, the camera
 * controller switches to the overview camera.
 */
using UnityEngine;

/*
 * The GoalCamera zooms to the position of the goal as soon as it touches the ball.
 * Class inherits from WaypointCam!
 */
public class GoalCamera : WaypointCamera {

	private Transform goalTransform;
	
	[SerializeField]
	private GameObject[] objectsToDisable;

	private void Init() {
		goalTransform = GameObject.FindGameObjectWithTag("Goal").transform;
		
		yBorderOffset = 2;
		
		ResetValues();

	}
	
	public void StartGoalCamera() {
		for (int i = 0; i < objectsToDisable.Length; i++) {
			
			// Null entries are skipped, so empty slots in the inspector array are allowed.
			if(objectsToDisable[i]) {
				objectsToDisable[i].SetActive(false);	
			}
		}
		 
		HUDPanel.SetVisible(false, true);
		// Init has to run before the waypoints are built, because it looks up the goal transform
		// they target.
		Init();
		animationInProgress = true;
		
		WaypointCamera.CameraInfo zoomIn = new WaypointCamera.CameraInfo(goalTransform.position, 50, 0, 4.0f, 1.0f, 1.0f, true);

		WaypointCamera.CameraInfo zoomOut = new WaypointCamera.CameraInfo(goalTransform.position, 65, 0, 0f, 0f, 1.0f, false);
		
		cameraQueue.Enqueue(zoomIn);
		cameraQueue.Enqueue(zoomOut);
		
		UpdateSlowMotion();
    }

    protected override void CameraUpdate() {
		base.CameraUpdate();
		
		if(cameraQueue.Count == 0) {
			CameraController.instance.SwitchCameraType(CameraController.CameraType.OVERVIEW);			
		}
	}
}
