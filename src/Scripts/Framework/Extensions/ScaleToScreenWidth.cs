/*
 * Sets the x scale so the renderer spans the main camera's visible width times
 * additionalStrechFactor. It recomputes every frame when scaleInUpdate is set, and otherwise on
 * GameController.OnResize.
 */
using UnityEngine;

public class ScaleToScreenWidth : MonoBehaviour {


	[SerializeField] bool scaleInUpdate;
	
	[SerializeField] float additionalStrechFactor = 1.5f;

	float xScale;

	// Use this for initialization
	void Start () {
		xScale = ScreenInfo.GetScreenWidth() / GetComponent<Renderer>().bounds.size.x * additionalStrechFactor;
		GameController.OnResize += RescaleOnResChange;
	}
	
	// Update is called once per frame
	void Update () {

		if(scaleInUpdate){
			xScale = ScreenInfo.GetScreenWidth() / GetComponent<Renderer>().bounds.size.x * transform.localScale.x * additionalStrechFactor;
		}

		// Writes xScale every frame, so any x scale set elsewhere is overwritten.
		transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);
	}
	
	
	void RescaleOnResChange()
	{
		if(!scaleInUpdate){
			xScale = ScreenInfo.GetScreenWidth() / GetComponent<Renderer>().bounds.size.x * transform.localScale.x * additionalStrechFactor;
			
			transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);
		}
	}

	void OnDestroy()
	{
		// Removes the handler so the static event no longer calls a destroyed component.
		GameController.OnResize -= RescaleOnResChange;
	}
}
