/*
 * At Start, stretches the x and y scale so the renderer's world bounds cover the main camera's
 * visible area times size; the z scale becomes 1.
 */
using UnityEngine;

public class ScaleToScreenAspect : MonoBehaviour {
	[SerializeField, Range(0,10)] float size = 1;
	// Use this for initialization
	void Start () {
		float screenHeight = ScreenInfo.GetScreenHeight();
		float screenWidth = ScreenInfo.GetScreenWidth();

		transform.localScale = new Vector3(screenWidth / GetComponent<Renderer>().bounds.size.x * transform.localScale.x * size,
		                                   screenHeight / GetComponent<Renderer>().bounds.size.y * transform.localScale.y * size, 
		                                   1);
	}
}
