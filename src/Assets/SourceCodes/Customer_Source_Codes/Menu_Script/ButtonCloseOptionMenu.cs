/*
 * Popup close button whose release does the same as ButtonClosePopup2.
 */
using UnityEngine;

public class ButtonCloseOptionMenu : ButtonClosePopup2
{
	protected override void OnButtonUp()
	{
		base.OnButtonUp();
	}
}
