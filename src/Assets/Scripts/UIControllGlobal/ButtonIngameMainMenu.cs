/*
 * On release, invokes GotoMainMenu by name on the ingame menu controller.
 */
using UnityEngine;

public class ButtonIngameMainMenu : ButtonBase
{
	protected override void OnButtonUp()
	{
		IngameMenuController.instance.Invoke("GotoMainMenu", 0f);
	}
}
