/*
 * On release, asks IngameMenuController to run GotoMainMenuFromVsPopup by name, without delay.
 */
using UnityEngine;

public class ButtonVSLevelSelection : ButtonBase
{
	protected override void OnButtonUp()
	{
		IngameMenuController.instance.Invoke("GotoMainMenuFromVsPopup", 0f);
	}
}
