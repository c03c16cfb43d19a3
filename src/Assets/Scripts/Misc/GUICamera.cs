using UnityEngine;

/*
 * This script saves the camera to handle GUI objects for Touch controls.
 */
public class GUICamera : Singleton<GUICamera> {
	public Camera myCamera;
    private Transform myTransform;
	
	// Use this for initialization
	void Start () {
		myCamera = GetComponent<Camera>();
        myTransform = transform;
	}
	
	public static Vector3 ScreenToWorldPoint2D(Vector3 screenPoint){
	    // With screen z 0, this puts the point on world z 0, e.g. a camera at z -10 gives distance
	    // 10.
	    return Instance.myCamera.ScreenToWorldPoint(screenPoint - new Vector3(0, 0, Instance.myTransform.position.z));
	}
}
