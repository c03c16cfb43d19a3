/*
 * A button that calls AchievementsController.ShowAchievements when it is released.
 */
using UnityEngine;

public class ButtonAchievementHSPopup : ButtonBase
{
	protected override void OnButtonUp()
	{
		AchievementsController.ShowAchievements();
	}
}
