/*
 * On release, loads the next level of the current chapter, or goes to the main menu once maxLevels
 * is reached.
 */
using UnityEngine;

public class ButtonLevelFinishPlay : ButtonBase
{
	protected override void OnButtonUp()
	{
		int chapter = GameController.instance.currentChapter;
		int level = GameController.instance.currentLevel;

		if (level < GameController.instance.maxLevels)
		{
			GameController.instance.currentLevel = level + 1;
			SoccerUtilities.AnalyticsLogEventWithLevelIdentifier("LEVEL_STARTED");
			// The scene name is built from chapter and next level, e.g. chapter 2, level 3 gives
			// Chapter_2_Level_4.
			SoccerUtilities.LoadLevel("Chapter_" + chapter + "_Level_" + (level + 1), true);
		}
		else
		{
			IngameMenuController.instance.Invoke("GotoMainMenu", 0f);
		}
	}
}
