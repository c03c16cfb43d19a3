/*
 * On release, sets MenuController's static forward-button flag to true.
 */
using UnityEngine;

public class ButtonChapterSelectionPlay : ButtonBase
{
	protected override void OnButtonUp()
	{
		MenuController.MenuForwardButtonPressed = true;
	}
}
