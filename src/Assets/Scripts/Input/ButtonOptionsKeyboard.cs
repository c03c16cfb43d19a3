/*
 * On release, always opens the keyboard info popup through the current menu controller.
 */
using UnityEngine;

public class ButtonOptionsKeyboard : ButtonBase
{
	protected override void OnButtonUp ()
	{
        MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.KEYBOARDINFO);
	}
}
