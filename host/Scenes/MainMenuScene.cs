/*
 * Builds the main menu scene: an orthographic camera, a GameController object that carries the web
 * loader, ad, currency and social controllers along with the prefabs it instantiates on start, and
 * a MenuController object with one child panel per menu state. Each panel is filled by a loop that
 * creates numbered items (team flags, outfits, chapters or level buttons). The loop hands them as
 * a list to a scroll selection, or links them for keyboard and gamepad navigation. Components are
 * wired by field name through Set, so each string must match a field of the target script.
 */
using System.Collections.Generic;
using UnityEngine;

// Scene 1 "MainMenu": the camera, GameController with the controllers it starts, and MenuController with one panel per
// menu state (main menu, team, jersey, chapter and level selection). The popups and persistent objects are in MenuPopups.
public static class MainMenuScene
{
	/// <summary>
	/// Sets how many chapter items and selection points are made; cupsToUnlockChapter is read at
	/// chapter - 1, so it needs at least this many entries.
	/// </summary>
	public const int ChapterCount = 10;
	/// <summary>
	/// The level panel lays buttons out in two rows of five, and its navigation loop reaches index
	/// i + 5 and LevelCount - 5, so that grid code expects exactly ten levels;
	/// GameController.maxLevels is given the same value.
	/// </summary>
	public const int LevelCount = 10;
	/// <summary>
	/// Flags are numbered 1 to TeamCount, and each flag's itemId is its number as a string ("1" to
	/// "30").
	/// </summary>
	public const int TeamCount = 30;

	// cups needed for each chapter, as LevelController's unlock barriers
	static readonly int[] cupsToUnlockChapter = { 0, 20, 40, 70, 100, 130, 160, 190, 220, 250 };

	/// <summary>
	/// The camera sits at z -10 looking toward the panels at z 0; with orthographicSize 5 it shows
	/// 10 units of height, which the 16 by 9 background covers.
	/// </summary>
	public static void Build()
	{
		GameObject camera = SceneKit.Make("Camera", null, 0f, 0f, -10f);
		camera.tag = "MainCamera";
		Camera cam = camera.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 5f;

		BuildGameController();
		BuildMenu();

		// At z 5 the background lies behind every panel, farther from the camera than the menu
		// content.
		GameObject background = SceneKit.Make("MainMenuBackground", null, 0f, 0f, 5f);
		SceneKit.Art(background, 16f, 9f);
		background.AddComponent<MainMenuBackgroundScale>();
	}

	/// <summary>
	/// Every controller is added to the one GameController object and handed to GameController by
	/// field name, so they all share that object's lifetime.
	/// </summary>
	static void BuildGameController()
	{
		GameObject go = SceneKit.Make("GameController");
		GameController gameController = go.AddComponent<GameController>();
		LoadFromWebController loadFromWeb = go.AddComponent<LoadFromWebController>();
		loadFromWeb.Set("ContentXmlUrl", GameHost.ContentUrl);
		loadFromWeb.Set("pingAddress", GameHost.PingAddress);
		gameController.Set("instantiatedOnStart", MenuPopups.InstantiatedOnStart());
		gameController.Set("instantiatedOnStartAsChild", MenuPopups.InstantiatedOnStartAsChild());
		gameController.Set("loadFromWebController", loadFromWeb);
		gameController.Set("interstitialController", go.AddComponent<InterstitialController>());
		gameController.Set("virtualCurrencyController", go.AddComponent<VirtualCurrencyController>());
		gameController.Set("socialGamingController", go.AddComponent<SocialGamingController>());
		gameController.Set("analyticsPopupPrefab", MenuPopups.Analytics());
		// Matches the number of level buttons built in BuildLevelSelectionPanel.
		gameController.maxLevels = LevelCount;
	}

	/// <summary>
	/// Popup prefabs are set first; then the panels are made as children of the MenuController's
	/// transform.
	/// </summary>
	static void BuildMenu()
	{
		GameObject go = SceneKit.Make("MenuController");
		Transform menu = go.transform;
		MenuController controller = go.AddComponent<MenuController>();
		controller.Set("menuConsistentGUIHolderPrefab", MenuPopups.GuiHolder());
		// Four option variants cover touch or gamepad, each with or without the vibration toggle;
		// the "NoVib" fields get vibration false.
		controller.Set("popupOptionsTouchPrefab", MenuPopups.Options(false, true));
		controller.Set("popupOptionsTouchPrefabNoVib", MenuPopups.Options(false, false));
		controller.Set("popupOptionsGamepadPrefab", MenuPopups.Options(true, true));
		controller.Set("popupOptionsGamepadPrefabNoVib", MenuPopups.Options(true, false));
		controller.Set("popupGamepadSensitivityPrefab", MenuPopups.GamepadSensitivity());
		controller.Set("popupGamepadInfoPrefab", MenuPopups.Info("GamepadInfo"));
		controller.Set("popupKeyboardInfoPrefab", MenuPopups.Info("KeyboardInfo"));
		controller.Set("popupAnalyticsPrefab", MenuPopups.Analytics());
		controller.Set("popupHighscorePanelPrefab", AchievementScenes.HighscorePopup("HighscorePopup", 0f, 0f, 0));
		controller.Set("popupCoinShopPanelPrefab", ShopScenes.CoinShop());
		controller.Set("popupNotEnoughMoneyPrefab", ShopScenes.NotEnoughMoney());
		controller.Set("buttonSoundPositive", SceneKit.Clip("positive"));
		controller.Set("buttonSoundNegative", SceneKit.Clip("negative"));

		BuildMainMenuPanel(menu);
		BuildTeamSelectionPanel(menu);
		BuildJerseySelectionPanel(menu);
		BuildChapterSelectionPanel(menu);
		BuildLevelSelectionPanel(menu);
	}

	static void BuildMainMenuPanel(Transform menu)
	{
		Transform panel = SceneKit.Make("MainMenuPanel", menu).transform;
		ButtonBase play = MenuPopups.Button<ButtonMainMenuPlay>("ButtonPlay", panel, 0f, -0.5f, 3f, 1.5f);
		ButtonBase options = MenuPopups.Button<ButtonOpenOptionMenu>("ButtonOptions", panel, -6.5f, -3f, 1.5f, 1.5f);
		ButtonBase facebook = MenuPopups.Button<ButtonMainMenuFacebook>("ButtonFacebook", panel, 6.5f, -3f, 1.5f, 1.5f);
		// Left and right move options, play, facebook in that order; the displays and debug
		// buttons below are not linked, so navigation does not reach them.
		MenuPopups.Row(options, play, facebook);

		// The three totals stack down the left side, 0.8 units apart.
		Display<LTDisplayCoins>("CoinsTotal", panel, -6.5f, 3f);
		Display<LTDisplayCups>("CupsTotal", panel, -6.5f, 2.2f);
		Display<LTDisplayAchievements>("AchievementsTotal", panel, -6.5f, 1.4f);

		// the debug buttons of the first commit's menu
		MenuPopups.Button<DebugMoneyMakerButton>("DebugMoneyMaker", panel, -4.5f, -4.3f, 2f, 0.8f);
		MenuPopups.Button<DebugUnlockAllLevelButton>("DebugUnlockAllLevels", panel, -1.5f, -4.3f, 2f, 0.8f);
		MenuPopups.Button<DebugAdsaway>("DebugAdsAway", panel, 1.5f, -4.3f, 2f, 0.8f);
		DebugLanguageSelectionButton language = MenuPopups.Button<DebugLanguageSelectionButton>("DebugLanguage", panel, 4.5f, -4.3f, 2f, 0.8f);
		SceneKit.Text("Text", language.transform);
	}

	static void BuildTeamSelectionPanel(Transform menu)
	{
		Transform panel = SceneKit.Make("TeamSelectionPanel", menu).transform;
		var flags = new List<GameObject>();
		ScrollSelection selection = Selection<ScrollSelectionHorizontal>("TeamSelection", panel, 2.6f);
		for (int team = 1; team <= TeamCount; team++)
		{
			GameObject flag = SceneKit.Sprite("Flag" + team, selection.transform, 0f, 0f, 1.5f, 1f);
			// The local z of -0.1 puts each flag slightly in front of its selection, toward the
			// camera.
			flag.transform.localPosition = new Vector3(0f, 0f, -0.1f);
			flag.AddComponent<SwipeSelectionItem>().Set("itemId", team.ToString());
			flag.AddComponent<TeamSelectionFlag>().Set("clickSound", SceneKit.Clip("flag"));
			flags.Add(flag);
		}
		// The list is handed over only after every flag has been created.
		selection.Set("selectionItems", flags);
		ButtonBase play = MenuPopups.Button<ButtonTeamSelectionPlay>("ButtonPlay", panel, 0f, -3f, 3f, 1.2f);
		ButtonBase back = MenuPopups.Button<ButtonBack>("ButtonBack", panel, -7f, -4f, 1.2f, 1f);
		MenuPopups.Row(back, play);
	}

	static void BuildJerseySelectionPanel(Transform menu)
	{
		Transform panel = SceneKit.Make("JerseySelectionPanel", menu).transform;
		var jerseys = new List<GameObject>();
		ScrollSelection selection = Selection<ScrollSelectionJersey>("JerseySelection", panel, 3f);
		// The loop index is cast to the Outfit enum, so outfits 0 to GetOutfitCount() - 1 must
		// each be an enum value.
		for (int outfit = 0; outfit < GameController.GetOutfitCount(); outfit++)
		{
			GameObject jersey = SceneKit.Sprite("Jersey" + outfit, selection.transform, 0f, 0f, 2f, 2.4f);
			jersey.transform.localPosition = new Vector3(0f, 0f, -0.1f);
			SceneKit.Text("CoinText", jersey.transform, 0f, -1.5f);
			SceneKit.Art(SceneKit.Make("CoinIcon", jersey.transform, -0.8f, -1.5f), 0.4f, 0.4f);
			SceneKit.Art(SceneKit.Make("Tick", jersey.transform, 0.8f, 0.8f), 0.4f, 0.4f);
			SceneKit.Art(SceneKit.Make("ShopOutfit", jersey.transform), 1.6f, 1.6f);
			JerseyShopButton button = jersey.AddComponent<JerseyShopButton>();
			button.Set("clickSound", SceneKit.Clip("click"));
			button.Set("spriteNotBought", SceneKit.Blank(2f, 2.4f));
			button.Set("spriteBought", SceneKit.Blank(2f, 2.4f));
			button.Set("outfit", (CustomizationController.Outfit)outfit);
			// the second outfit is each team's own kit; the others are bought once for all teams
			button.Set("shared", outfit != (int)CustomizationController.Outfit.SECOND);
			// Set only for the second outfit, so shared and applyTeamSprite are always opposite.
			button.Set("applyTeamSprite", outfit == (int)CustomizationController.Outfit.SECOND);
			button.Set("audioLocked", SceneKit.Clip("locked"));
			button.Set("audioUnlock", SceneKit.Clip("unlock"));
			button.Set("audioUnlocked", SceneKit.Clip("unlocked"));
			jerseys.Add(jersey);
		}
		selection.Set("selectionItems", jerseys);
		ButtonBase play = MenuPopups.Button<ButtonTeamSelectionPlay>("ButtonPlay", panel, 0f, -3.3f, 3f, 1.2f);
		ButtonBase back = MenuPopups.Button<ButtonBack>("ButtonBack", panel, -7f, -4f, 1.2f, 1f);
		MenuPopups.Row(back, play);
	}

	static void BuildChapterSelectionPanel(Transform menu)
	{
		Transform panel = SceneKit.Make("ChapterSelectionPanel", menu).transform;
		var chapters = new List<GameObject>();
		// The larger anchor offset matches the 3 by 3 chapter items, compared with 2.6 for flags
		// and 3 for jerseys.
		ScrollSelection selection = Selection<ScrollSelectionChapterPanels>("ChapterSelection", panel, 4f);
		for (int chapter = 1; chapter <= ChapterCount; chapter++)
		{
			GameObject item = SceneKit.Sprite("Chapter" + chapter, selection.transform, 0f, 0f, 3f, 3f);
			item.transform.localPosition = new Vector3(0f, 0f, -0.1f);
			SwipeSelectionItemChapterSelection swipeItem = item.AddComponent<SwipeSelectionItemChapterSelection>();
			swipeItem.Set("itemId", chapter.ToString());
			// The chapter is given both as the string itemId and as the integer myChapter.
			swipeItem.myChapter = chapter;
			item.AddComponent<Animator>().enabled = false;
			GameObject lockIcon = SceneKit.Make("Lock", item.transform);
			SceneKit.Art(lockIcon, 1f, 1f);
			SceneKit.Text("TextCupNumbers", lockIcon.transform, 0f, -1f);
			SceneKit.Text("TextCupNumbers", SceneKit.Make("CupDisplay", item.transform, 0f, -1f).transform);
			// Each chapter's barrier comes from the table: chapter 1 reads index 0 and needs 0
			// cups, while chapter 4 reads index 3 and needs 70.
			item.AddComponent<ChapterSelectionItems>()
				.Set("clickSound", SceneKit.Clip("click"))
				.Set("lockedSound", SceneKit.Clip("locked"))
				.Set("unlockSound", SceneKit.Clip("unlock"))
				.Set("unlockedLevelpackBox", SceneKit.Blank(3f, 3f))
				.Set("lockedLevelpackBox", SceneKit.Blank(3f, 3f))
				.Set("cupsToUnlockChapter", cupsToUnlockChapter[chapter - 1]);
			chapters.Add(item);
		}
		selection.Set("selectionItems", chapters);

		GameObject points = SceneKit.Make("ChapterSelectionPoints", panel, 0f, -2.3f);
		for (int chapter = 1; chapter <= ChapterCount; chapter++)
		{
			// Centres the row of points on 0: with 5.5 as the middle of 1 to 10, chapter 1 sits at
			// -2.7 and chapter 10 at 2.7, 0.6 apart.
			GameObject point = SceneKit.Make("Point" + chapter, points.transform, (chapter - 5.5f) * 0.6f, 0f);
			SceneKit.Art(point, 0.3f, 0.3f);
			point.AddComponent<Animator>().enabled = false;
			point.AddComponent<ChapterSelectionPointsUnlock>();
			GameObject rays = SceneKit.Make("FX_Lightrays", point.transform);
			SceneKit.Art(rays, 1f, 1f);
			// Zero scale keeps the light rays invisible when the scene starts.
			rays.transform.localScale = Vector3.zero;
		}
		points.AddComponent<ChapterSelectionPoints>();

		SceneKit.Text("ChapterText", panel, 0f, 3.5f).gameObject.AddComponent<ChapterSelectionTextDisplay>();
		ButtonBase play = MenuPopups.Button<ButtonChapterSelectionPlay>("ButtonPlay", panel, 0f, -3.5f, 3f, 1.2f);
		ButtonBase back = MenuPopups.Button<ButtonBack>("ButtonBack", panel, -7f, -4f, 1.2f, 1f);
		MenuPopups.Row(back, play);
	}

	static void BuildLevelSelectionPanel(Transform menu)
	{
		Transform panel = SceneKit.Make("LevelSelectionPanel", menu).transform;
		SceneKit.Text("ChapterText", panel, 0f, 3.5f).gameObject.AddComponent<LevelSelectionChapterTextDisplay>();
		ButtonBase[] levels = new ButtonBase[LevelCount];
		for (int level = 1; level <= LevelCount; level++)
		{
			// The column comes from (level - 1) % 5 and the row from level <= 5: level 1 sits at
			// (-6, 1.2), level 5 at (6, 1.2), and level 6 starts the lower row at (-6, -1.3).
			float x = -6f + 3f * ((level - 1) % 5);
			float y = level <= 5 ? 1.2f : -1.3f;
			ButtonLevelSelection button = MenuPopups.Button<ButtonLevelSelection>("Level" + level, panel, x, y, 2f, 2f);
			button.Set("level", level);
			button.Set("lockedSound", SceneKit.Clip("locked"));
			GameObject cupHolder = SceneKit.Make("CupHolder", button.transform, 0f, -0.7f);
			for (int cup = 1; cup <= 3; cup++)
			{
				// The three cups sit at x -0.5, 0 and 0.5 under the number.
				SceneKit.Art(SceneKit.Make("Cup_" + cup, cupHolder.transform, (cup - 2) * 0.5f, 0f), 0.4f, 0.4f);
			}
			SceneKit.Text("LabelNumber", button.transform, 0f, 0.2f, level.ToString());
			SceneKit.Art(SceneKit.Make("Locked Button", button.transform), 2f, 2f);
			levels[level - 1] = button;
		}
		// Links the two-by-five grid: i % 5 is the column, so left and right stay within a row,
		// and up and down jump by five. For example, index 7 (level 8) links left to level 7,
		// right to level 9 and up to level 3.
		for (int i = 0; i < LevelCount; i++)
		{
			if (i % 5 > 0) levels[i].onLeft = levels[i - 1].gameObject;
			if (i % 5 < 4) levels[i].onRight = levels[i + 1].gameObject;
			if (i >= 5) levels[i].onUp = levels[i - 5].gameObject;
			if (i < 5) levels[i].onDown = levels[i + 5].gameObject;
		}
		ButtonBase back = MenuPopups.Button<ButtonBack>("ButtonBack", panel, -7f, -4f, 1.2f, 1f);
		// Right from the back button leads to level 6, the bottom-left button; back gets no other
		// links.
		back.onRight = levels[LevelCount - 5].gameObject;
	}

	/// <summary>A total shown in a text box below the display script.</summary>
	static T Display<T>(string name, Transform panel, float x, float y) where T : AbstractLTDisplay
	{
		// The text child is created before the display component is added; the method returns that
		// component.
		GameObject go = SceneKit.Make(name, panel, x, y);
		SceneKit.Text("Text", go.transform);
		return go.AddComponent<T>();
	}

	/// <summary>A horizontal scroll selection whose middle item is the selected one; swiping over its area scrolls it.</summary>
	static T Selection<T>(string name, Transform panel, float anchorOffset) where T : ScrollSelection
	{
		// Every selection sits 0.5 units above the panel centre, with a 17 by 3.5 box collider as
		// its swipe area.
		GameObject go = SceneKit.Make(name, panel, 0f, 0.5f);
		SceneKit.Box(go, 17f, 3.5f);
		T selection = go.AddComponent<T>();
		selection.Set("useScaleMiddleObject", true);
		selection.Set("anchorOffset", anchorOffset);
		return selection;
	}
}
