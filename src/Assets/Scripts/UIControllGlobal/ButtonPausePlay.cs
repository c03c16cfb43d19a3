/*
 * On release, sets the ingame menu state back to NONE.
 */
using UnityEngine;

public class ButtonPausePlay : ButtonBase
{
	protected override void OnButtonUp()
	{
		IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.NONE);
	}
}
