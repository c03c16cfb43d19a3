/*
 * On release, hides the assigned popup, then closes the menu's last popup.
 */
using UnityEngine;

public class ButtonClosePopup2 : ButtonBase
{
	[SerializeField]
	private PopupBase2 myPopup;

	protected override void OnButtonUp()
	{
		myPopup.Hide();
		MenuControllerParent.currentMenuController.CloseLastPopup();
	}
}
