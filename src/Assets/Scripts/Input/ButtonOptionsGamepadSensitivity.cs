/*
 * On release, opens the gamepad sensitivity popup through the current menu controller, but only
 * while gamepad use is allowed.
 */
using UnityEngine;

public class ButtonOptionsGamepadSensitivity : ButtonBase
{
	protected override void OnButtonUp()
	{
		if(InputController.useGamepadAllowed)
		{
		    MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.GamepadSensitivity);
		}
	}
}
