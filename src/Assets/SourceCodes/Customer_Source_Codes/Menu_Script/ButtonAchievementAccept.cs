/*
 * On release, returns the main menu to MAIN and the in-game menu to its last state, for whichever
 * of the two controllers exists.
 */
using UnityEngine;

public class ButtonAchievementAccept : ButtonBase
{
	protected override void OnButtonUp()
	{
		if(MenuController.instance != null)
		{
			MenuController.SetMenuState(MenuController.MenuState.MAIN);
		}
		if(IngameMenuController.instance != null)
		{
			IngameMenuController.SetMenuState(IngameMenuController.instance.GetLastMenu());
		}
	}

}
