/*
 * Stretches the object's renderer to fill the screen, times size. It does this once at Start and
 * again on each GameController resize, or every frame when inUpdate is set. OnDestroy removes the
 * handler from the static OnResize event.
 */
using UnityEngine;

public class MainMenuBackgroundScale : MonoBehaviour
{
	[SerializeField]
	private bool inUpdate = false;
	
	[SerializeField]
	[Range(0, 10)]
	private float size = 1;
	
	void Start ()
	{
		GameController.OnResize += RescaleOnScreenSize;
		ScaleToScreen ();
	}
	
	void Update ()
	{
		if (inUpdate)
		{
			ScaleToScreen ();
		}
	}
	
	private void ScaleToScreen ()
	{
		float w = ScreenInfo.GetScreenWidth ();
		float h = ScreenInfo.GetScreenHeight ();
		// The current scale is folded into the formula, so repeated calls stay stable. With size 1
		// on a 20-wide screen, a 10-wide sprite at scale 1 goes to scale 2, and the next call
		// keeps 2.
		transform.localScale = new Vector3(w / GetComponent<Renderer>().bounds.size.x * transform.localScale.x * size,
		                                   h / GetComponent<Renderer>().bounds.size.y * transform.localScale.y * size,
		1);
	}
	
	private void RescaleOnScreenSize ()
	{
		if (!inUpdate)
		{
			ScaleToScreen ();
		}
	}

	void OnDestroy ()
	{
		GameController.OnResize -= RescaleOnScreenSize;
	}
}
