using UnityEngine;

/*
 * Fills the current screen region with the current game object. 
 * The simple script may be used to fit a background image on different aspect ratios.
 */
public class FillScreen : MonoBehaviour {

	[SerializeField]
	private bool useNormalGUICam;
	
	[SerializeField]
	private bool useNormalCam;

	private Camera cam;

	// Use this for initialization
	void Start () {
		if (useNormalGUICam) {
			cam = GameObject.Find("GUI Camera").gameObject.GetComponent<Camera>();
		}
		
		if(useNormalCam){
			cam = GameObject.Find("Camera").gameObject.GetComponent<Camera>();
		}
		
		// Falls back to the main camera when no named camera was requested.
		if(cam == null) {
			cam = Camera.main;
		}
	}

	// Update is called once per frame
	void LateUpdate () {
		if (cam == null) {
			// Resolves the camera again if it was destroyed or never set.
			Start();
		}
		
		float distance = cam.farClipPlane - 1.0f;
		// Half the frustum height at this distance, e.g. 60 degrees and distance 99 gives about
		// 57.
		float height = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad * 0.5f) * distance;

		if(useNormalCam){
			// At half the distance the full visible height equals height, so a unit quad scaled by
			// it fills the view.
			transform.position = cam.transform.position + cam.transform.forward * distance * 0.5f;
		}

		transform.localScale = new Vector3(height * cam.aspect, height, 1.0f);
	}
}
