/*
 * On release, shows the OPTIONSTOUCH popup through the current menu controller.
 */
using UnityEngine;

public class ButtonOpenOptionMenu : ButtonBase
{
	protected override void OnButtonUp()
	{
		MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.OPTIONSTOUCH);
	}
}
