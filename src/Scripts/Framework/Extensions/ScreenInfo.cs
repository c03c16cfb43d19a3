/*
 * Gives static access to the main camera's visible world-space edges, size and center. Awake and
 * each level load cache Camera.main in a static field that the edge members read, so a ScreenInfo
 * instance must have awoken first. A viewport depth of -z puts the sampled points on world plane z
 * = 0 for a camera at negative z looking along +z.
 */
using UnityEngine;

public class ScreenInfo : MonoBehaviour {
	private static Camera mainCam;
	private static Camera perspectiveCam;
	
	//Gets the coordinates of the screen corners.
	public static float cameraLeft {
		// Left and bottom both sample viewport corner (0,0); right and top use (1,0) and (0,1).
		get { return mainCam.ViewportToWorldPoint(new Vector3(0, 0, -mainCam.transform.position.z)).x; }
	}
	
	public static float cameraRight {
		get { return mainCam.ViewportToWorldPoint(new Vector3(1, 0, -mainCam.transform.position.z)).x; }
	}
	
	public static float cameraBottom {
		get { return mainCam.ViewportToWorldPoint(new Vector3(0, 0, -mainCam.transform.position.z)).y; }
	}
	
	public static float cameraTop {
		get { return mainCam.ViewportToWorldPoint(new Vector3(0, 1, -mainCam.transform.position.z)).y; }
	}

	public static Vector2 cameraCenter {
		// Left plus half the width. For an orthographic size 5 camera at 16:9 this is left + 8.89
		// and bottom + 5.
		get { return new Vector2(cameraLeft + GetScreenWidth() / 2, cameraBottom + GetScreenHeight() / 2); }
	}
	
	void Awake () {
		InitCameras();
	}
	
	void Start () {
	}
	
	// If we load new levels, we need to look up the cameras again
	void OnLevelWasLoaded () {
		InitCameras();
	}
	
	void InitCameras () {
		mainCam = Camera.main;		
	}
	
	public static Camera GetMainCamera () {
		return mainCam;
	}
	
	/// <summary>
	/// Nothing is cached; the tag is searched on every call.
	/// </summary>
	public static Camera GetGUICamera () {		
		return GameObject.FindGameObjectWithTag("GUI Camera").GetComponent<Camera>();
	}
	
	public static float GetScreenWidth () {	
		return mainCam.ViewportToWorldPoint(new Vector3(1, 0, -mainCam.transform.position.z)).x - mainCam.ViewportToWorldPoint(new Vector3(0, 0, -mainCam.transform.position.z)).x;
	}
	
	public static float GetScreenHeight () {	
		return mainCam.ViewportToWorldPoint(new Vector3(0, 1, -mainCam.transform.position.z)).y - mainCam.ViewportToWorldPoint(new Vector3(0, 0, -mainCam.transform.position.z)).y;
	}
	
	/// <summary>
	/// These return the same values as cameraLeft, cameraRight, cameraTop and cameraBottom.
	/// </summary>
	public static float mainCam_left {
		get { return mainCam.ViewportToWorldPoint(new Vector3(0, 0, -mainCam.transform.position.z)).x; }
	}
	
	public static float mainCam_right {
		get { return mainCam.ViewportToWorldPoint(new Vector3(1, 0, -mainCam.transform.position.z)).x; }
	}
	
	public static float mainCam_top {
		get { return mainCam.ViewportToWorldPoint(new Vector3(0, 1, -mainCam.transform.position.z)).y; }
	}
	
	public static float mainCam_bottom {
		get { return mainCam.ViewportToWorldPoint(new Vector3(0, 0, -mainCam.transform.position.z)).y; }
	}
	
	/// <summary>
	/// Reads the given camera at its top viewport edge, not the cached main camera.
	/// </summary>
	public static float CameraLeftPoint(Camera cam)
	{
		return cam.ViewportToWorldPoint(new Vector3(0, 1, -cam.transform.position.z)).x;
	}
	
	public static float CameraRightPoint(Camera cam)
	{
		return cam.ViewportToWorldPoint(new Vector3(1, 1, -cam.transform.position.z)).x;
	}
	
	//Can be used to account for the different aspect ratios. If we used 4/3ths as our standard for instance, this will normalize levels so they appear the same on 4/3ths and 16/9ths.
	public static float ZoomFactor () {
		// Falls back to 1 when the main camera has no NormalCamera component.
		return mainCam.GetComponent<NormalCamera>() != null ? mainCam.GetComponent<NormalCamera>().zoomFactor : 1;
	}
}
