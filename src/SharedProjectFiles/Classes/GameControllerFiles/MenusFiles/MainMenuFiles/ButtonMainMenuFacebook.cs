/*
 * Clears the main menu jumper target, then opens the game's Facebook page in the browser.
 */
using UnityEngine;

public class ButtonMainMenuFacebook : ButtonBase
{
	protected override void OnButtonUp ()
	{
		GameController.instance.mainMenuJumper = string.Empty;
		Application.OpenURL("https://www.facebook.com/ExampleGamePage");
	}
}
