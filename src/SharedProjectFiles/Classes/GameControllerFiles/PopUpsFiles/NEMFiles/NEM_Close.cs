/*
 * Close button for this popup; it keeps the base close behaviour and caches the main camera's
 * NormalCamera component at start.
 */
using UnityEngine;

public class NEM_Close : ButtonClosePopup2{

	NormalCamera cameraScript;
	protected override void OnButtonStart ()
	{
		base.OnButtonStart ();
		cameraScript = Camera.main.GetComponent<NormalCamera>();
	}

	protected override void OnButtonUp ()
	{
		base.OnButtonUp ();
	}
}
