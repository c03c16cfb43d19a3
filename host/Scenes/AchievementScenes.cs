using System.Collections.Generic;
using UnityEngine;

// Achievements and highscores in the scenes: the HUD banners that live through every scene (the achievement banner and
// the power-up banner it pushes away), and the highscore popup of MenuController and IngameMenuController with
// HighscoreController, the chapter scores and the list of all achievements.
public static class AchievementScenes
{
	// GameController.LoadSaveGame's achievements, in its order
	public static readonly string[] AchievementIds =
	{
		"ownrules", "fightbullies", "mindthegap", "newcomer", "hobbykicker", "amateurfootballer", "prosoccerplayer",
		"soccermaster", "soccerchampion", "soccercelebrity", "socceridol", "soccerking", "soccergod", "luckystrike",
		"99problems", "topscorer", "neat", "nice", "great", "awesome", "super", "wow", "impressive", "sensational",
		"heroic", "epic", "worldchampion", "universechampion",
	};

	// icon index 2 is left out by both icon lookups, the last one is 28
	const int IconCount = 29;

	/// <summary>HUDAchievementDisplay and HUDPowerUpDisplay under the persistent objects: a banner each with its Icon,
	/// sliding in from above the screen with its TweenPosition.</summary>
	public static void HudDisplays(Transform persistent)
	{
		GameObject achievement = Banner("HUDAchievementDisplay", persistent);
		SceneKit.Text("TitleText", achievement.transform, 0.5f, 0f);
		achievement.AddComponent<HUDAchievementDisplay>()
			.Set("iconSprites", SceneKit.Blanks(IconCount))
			.Set("newAchievement", SceneKit.Clip("newAchievement", 1f));

		Banner("HUDPowerUpDisplay", persistent).AddComponent<HUDPowerUpDisplay>()
			.Set("iconSprites", SceneKit.Blanks(System.Enum.GetNames(typeof(PowerUp.PowerUpType)).Length));
	}

	static GameObject Banner(string name, Transform parent)
	{
		GameObject banner = SceneKit.Make(name, parent, 0f, 6f, -8f);
		SceneKit.Art(banner, 6f, 1.2f);
		SceneKit.Art(SceneKit.Make("Icon", banner.transform, -2.4f, 0f), 1f, 1f);
		TweenPosition tween = banner.AddComponent<TweenPosition>();
		tween.from = new Vector3(0f, 6f, -8f);
		tween.to = new Vector3(0f, 4.2f, -8f);
		tween.duration = 0.45f;
		tween.enabled = false;
		return banner;
	}

	/// <summary>The highscore popup (popupHighscorePanelPrefab) at that place and layer: HighscorePanel with the chapter
	/// scores on the left, AchievementPanel with all achievements and their count on the right, and the close button.</summary>
	public static GameObject HighscorePopup(string name, float x, float y, int layer)
	{
		return SceneKit.Template(name, () =>
		{
			GameObject root;
			PopupBase2 popup = MenuPopups.PopupRoot<PopupBase2>(name, out root, x, y);

			HighscorePanel(root.transform);
			AchievementPanel(root.transform);
			MenuPopups.Button<ButtonHighscoreAccept>("ButtonClose", root.transform, 4.6f, 3.1f, 0.8f, 0.8f).Set("myPopup", popup);
			return SceneKit.Layer(root, layer);
		});
	}

	// HighscorePanel/HighscoreScrollHolder: one row per chapter with its score (CupScoreDisplay), a scrollbar beside it.
	static void HighscorePanel(Transform root)
	{
		GameObject panel = SceneKit.Make("HighscorePanel", root, -2.5f, 0f);
		panel.AddComponent<HighscoreController>();
		// the online leaderboard button that the gamepad's highscore button presses while the popup is open
		MenuPopups.Button<ButtonHighscoreHSPopup>("ButtonHighscoreHSPopup", SceneKit.Make("ButtonHighscore", panel.transform, 0f, -3f).transform, 0f, 0f, 2f, 0.6f);
		GameObject normal = SceneKit.Make("HighscoreHolderNormal", panel.transform);

		GameObject holder = SceneKit.Make("HighscoreScrollHolder", panel.transform);
		var rows = new List<GameObject>();
		for (int chapter = 1; chapter <= MainMenuScene.ChapterCount; chapter++)
		{
			GameObject row = SceneKit.Make("Chapter" + chapter, holder.transform, 0f, 0f, -0.1f);
			SceneKit.Text("ChapterNumber", row.transform, -1f, 0f, chapter.ToString());
			SceneKit.Text("ScoreText", row.transform, 1f, 0f).gameObject.AddComponent<CupScoreDisplay>().Set("chapter", chapter);
			rows.Add(row);
		}
		holder.AddComponent<ScrollSelectionHorizontal>().Set("selectionItems", rows).Set("anchorOffset", 4f);

		GameObject scrollbar = SceneKit.Make("Scrollbar", panel.transform, 2.2f, 0f);
		SceneKit.Art(SceneKit.Make("Scrollbar_Front", scrollbar.transform), 0.2f, 0.6f);
		scrollbar.AddComponent<Scrollbar>();

		panel.AddComponent<Android_highscoreHolder>()
			.Set("highscoreHolder_Normal", normal)
			.Set("highscoreHolder_Android", holder)
			.Set("scrollbarHighscore", scrollbar);
	}

	// AchievementPanel: the count (n/28), the online button and AchievementScrollHolder with one AchievementScrollItem per achievement.
	static void AchievementPanel(Transform root)
	{
		GameObject panel = SceneKit.Make("AchievementPanel", root, 2.5f, 0f);
		GameObject count = SceneKit.Make("AchievementsCount", panel.transform, 0f, 3f);
		SceneKit.Text("Text", count.transform);
		count.AddComponent<LTDisplayAchievements>();
		// the online achievements button, pressed by the gamepad's highscore button as well
		MenuPopups.Button<ButtonAchievementHSPopup>("ButtonAchievementHSPopup", SceneKit.Make("ButtonAchievementHolder", panel.transform, 0f, -3f).transform, 0f, 0f, 2f, 0.6f);

		GameObject holder = SceneKit.Make("AchievementScrollHolder", panel.transform);
		holder.AddComponent<AchievementScrollHolderScript>().Set("iconSprites", SceneKit.Blanks(IconCount, 0.4f, 0.4f));
		for (int i = 0; i < AchievementIds.Length; i++)
		{
			GameObject item = SceneKit.Make(AchievementIds[i], holder.transform, 0f, 2.5f - 0.2f * i, -0.1f);
			SceneKit.Art(SceneKit.Make("Box", item.transform), 4f, 0.2f);
			SceneKit.Art(SceneKit.Make("AchievementIcon", item.transform, -1.8f, 0f), 0.2f, 0.2f);
			SceneKit.Art(SceneKit.Make("AchievementTick", item.transform, 1.8f, 0f), 0.2f, 0.2f);
			SceneKit.Text("AchievementProgressText", item.transform, 1.5f, 0f);
			SceneKit.Text("AchievementTitleText", item.transform, -1.2f, 0f);
			SceneKit.Text("AchievementDescriptionText", item.transform, 0f, 0f);
			item.AddComponent<AchievementScrollItem>()
				.Set("itemID", AchievementIds[i])
				.Set("achievedColor", Color.white)
				.Set("unachievedColor", Color.gray);
		}
	}
}
