/*
 * On release, reloads the current level through SoccerUtilities.
 */
using UnityEngine;

public class ButtonRestart : ButtonBase
{
	protected override void OnButtonUp()
	{
		SoccerUtilities.ReloadLevel();
	}
}
