/*
 * Closes its popup on release and adds nothing to ButtonClosePopup2.
 */
using UnityEngine;

public class ButtonHighscoreAccept : ButtonClosePopup2
{
	protected override void OnButtonUp()
	{
		base.OnButtonUp();
	}
}
