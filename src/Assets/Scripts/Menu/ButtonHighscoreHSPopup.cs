/*
 * On release, asks HighscoreController to show the highscore view.
 */
using UnityEngine;

public class ButtonHighscoreHSPopup : ButtonBase
{
	protected override void OnButtonUp()
	{
		HighscoreController.ShowHighscore();
	}
}
