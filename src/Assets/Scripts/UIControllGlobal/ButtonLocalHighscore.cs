/*
 * On release, opens the highscore popup through the ingame menu controller.
 */
using UnityEngine;

public class ButtonLocalHighscore : ButtonBase
{
	protected override void OnButtonUp()
	{
		IngameMenuController.instance.ShowPopup(MenuControllerParent.MenuPopup.HIGHSCORE, true);
	}
}
