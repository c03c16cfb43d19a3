/*
 * Builds a level's HUD tree under one root at (1000, 1000), then moves the whole tree onto the UI
 * layer at the end, so every object made in between inherits it. The VS popup and the ingame menu
 * come last among the root's children. The shop popups are then attached to the
 * IngameMenuController found in the finished tree. The menu panels start inactive. The menu
 * controller receives each panel's MenuAnimation, the popup templates and the highscore popup
 * through Set, as an inspector would.
 */
using System.Collections.Generic;
using UnityEngine;

// The HUD of a level, on the UI layer far from the level where the two GUI cameras look:
// score panel, on-screen pad, coin display, letter box, the VS popup and the ingame menu with its panels.
public static class LevelHud
{
	/// <summary>
	/// World position of the HUD root; the tutorial and highscore popups are placed at the same
	/// point so the GUI cameras see them too.
	/// </summary>
	public const float X = 1000f, Y = 1000f, HalfHeight = 5f;

	// Created after the level: CoinDisplay (Awake) and the ingame menu (Start) need LevelController first.
	public static void Build()
	{
		GameObject hud = SceneKit.Make("HUD", null, X, Y);

		GameObject score = SceneKit.Make("PanelHUDScore", hud.transform, 0f, 4.2f);
		SceneKit.Text("TimeText", score.transform, 0f, 0f);
		SceneKit.Art("PlayerTeamFlag", 1f, 0.7f, score.transform, -1.5f, 0f);
		SceneKit.Art("EnemyTeamFlag", 1f, 0.7f, score.transform, 1.5f, 0f);
		score.AddComponent<HUDScore>().Set("teamFlags", SceneKit.Blanks(30, 1f, 0.7f));

		// The pad: pressed, dragged and released with the mouse (OnMouseDown/Drag/Up on its collider).
		GameObject pad = SceneKit.Art("AnalogPad", 3f, 3f, hud.transform, -6f, -2.5f);
		// Radius 1.5 covers the whole 3 by 3 pad art, so a press anywhere on it reaches the pad.
		pad.AddComponent<CircleCollider2D>().radius = 1.5f;
		SceneKit.Art("Knob", 1f, 1f, pad.transform, 0f, 0f);
		pad.AddComponent<HudAnalogPadRelative>().Set("knobSprites", SceneKit.Blanks(5));

		SceneKit.Make("HUDPanel", hud.transform).AddComponent<HUDPanel>();
		AddCoinDisplay(hud.transform);

		GameObject letterBox = SceneKit.Make("LetterBox", hud.transform);
		foreach (string name in new[] { "BottomLetterbox", "TopLetterbox" })
		{
			GameObject bar = SceneKit.Make(name, letterBox.transform);
			bar.AddComponent<GUITexture>();
			// Both bars start hidden, and LetterBox is added only once they exist.
			bar.SetActive(false);
		}
		letterBox.AddComponent<LetterBox>();

		AddVSPopup(hud.transform);
		AddIngameMenu(hud.transform);
		// Must follow AddIngameMenu, because it looks up the menu controller among the HUD's
		// children.
		LevelShop.AddPopups(hud.GetComponentInChildren<IngameMenuController>());
		// This must run last: Layer walks the tree as it is now, so objects added after this call
		// would keep their own layer.
		SceneKit.Layer(hud, LevelScene.UILayer);
	}

	/// <summary>A clickable button (blank sprite, box collider) with its button script.</summary>
	static T Button<T>(string path, Transform parent, float x, float y, float w = 2f, float h = 1f) where T : ButtonBase
	{
		// Each name before the last becomes a new holder at the parent's origin, nested in turn,
		// and the last one is the sprite at (x, y). For example, "StartButtonHolder/StartButton"
		// gives StartButtonHolder containing StartButton. Holders are never reused, even when a
		// name matches.
		string[] names = path.Split('/');
		for (int i = 0; i < names.Length - 1; i++) parent = SceneKit.Make(names[i], parent).transform;
		return SceneKit.Sprite(names[names.Length - 1], parent, x, y, w, h).AddComponent<T>();
	}

	// HudElements/CoinDisplayHolder/CoinDisplay, where MenuControllerParent finds the coin display and its "+" button.
	static void AddCoinDisplay(Transform hud)
	{
		GameObject holder = SceneKit.Make("CoinDisplayHolder", SceneKit.Make("HudElements", hud).transform, 6.5f, 4.2f);
		holder.AddComponent<Positioning>().Set("positionFactors", new Vector2(0.85f, 0.92f));
		GameObject display = SceneKit.Make("CoinDisplay", holder.transform);
		GameObject left = SceneKit.Make("CoinDisplayLeftPart", SceneKit.Make("CoinDisplayLeftPartHolder", display.transform).transform, -1f, 0f);
		GameObject plus = SceneKit.Sprite("CoinPlus", left.transform, 0f, 0f, 0.6f, 0.6f);
		SceneKit.Art("ButtonA", 0.3f, 0.3f, plus.transform, 0.3f, -0.3f);
		// The script goes on the sprite that has the collider, so the "+" can be clicked.
		plus.AddComponent<PurchasePlusButton>();
		GameObject right = SceneKit.Make("CoinDisplayRightPart", SceneKit.Make("CoinDisplayRightPartHolder", display.transform).transform, 0.5f, 0f);
		SceneKit.Text("Number", right.transform, 0f, 0f);
		display.AddComponent<CoinDisplay>();
	}

	// The VS popup (a sibling of the ingame menu): three balls to choose; a tap on the chosen ball starts the level.
	static void AddVSPopup(Transform hud)
	{
		GameObject popup = SceneKit.Make("VSPopup", hud);
		popup.AddComponent<VSPopup>();
		GameObject selection = SceneKit.Make("BallSelection", popup.transform, 0f, 0.5f);
		selection.AddComponent<BallSelection>();
		// Indexed by button: button i gets BallType i and prices[i] at x = -3 + 3i, so button 1
		// sits at x 0 and costs 150.
		int[] prices = { 0, 150, 250 };
		for (int i = 0; i < 3; i++)
		{
			BallShopButton button = Button<BallShopButton>("BallShopButton" + i, selection.transform, -3f + 3f * i, 0f, 2f, 2f);
			CCText price = SceneKit.Text("PriceText", button.transform, 0.3f, -1.3f);
			price.gameObject.AddComponent<TBLocaleAdjust>();
			button.myBallType = (BallType)i;
			button.ballPrice = prices[i];
			button.Set("priceText", price).Set("selectedBallShopButtonSprite", SceneKit.Blank(2f, 2f)).Set("normalBallShopButtonSprite", SceneKit.Blank(2f, 2f));
		}
		Button<ButtonVSStart>("StartButtonHolder/StartButton", popup.transform, 0f, -3f).Set("ballSelection", selection.GetComponent<BallSelection>());
		Button<ButtonVSLevelSelection>("LevelSelectionButtonHolder/LevelSelectionButton", popup.transform, -6f, 3.5f, 1f, 1f);
		// Three holders sit above the box. The delegate stored in CallOnButtonClick points at
		// VirtualCurrencyController.OpenOfferwall.
		Button<ButtonVSSuperSonic>("ButtonHolder_ButtonSuperSonic/ButtonSuperSonic/SuperSonicTweenAnimationHolder/SuperSonicBox", popup.transform, 6f, 3.5f, 1.5f, 1f)
			.Set("CallOnButtonClick", new EventDelegate(VirtualCurrencyController.OpenOfferwall));
	}

	// IngameMenuController with the pause, extra time, finish and lost panels (inactive until their menu state).
	static void AddIngameMenu(Transform hud)
	{
		GameObject menu = SceneKit.Make("IngameMenu", hud);

		GameObject pause = Panel("PauseMenuPanel", menu.transform);
		// ButtonLocalHighscore sits inside a holder of the same name.
		ButtonBase highscore = Button<ButtonLocalHighscore>("ButtonLocalHighscore/ButtonLocalHighscore", pause.transform, -4f, 2f);
		ButtonBase mainMenu = Button<ButtonIngameMainMenu>("ButtonMainMenu", pause.transform, -4f, -2f);
		ButtonBase options = Button<ButtonOpenOptionMenu>("ButtonOptions", pause.transform, 0f, -2f);
		ButtonBase restart = Button<ButtonRestart>("ButtonRestart", pause.transform, 0f, 2f);
		ButtonBase play = Button<ButtonPausePlay>("ButtonPlay", pause.transform, 4f, 0f);
		// Navigation links: play ends both rows, so it can be reached from either row, and each
		// column pairs a top button with the one below it.
		MenuPopups.Row(highscore, restart, play);
		MenuPopups.Row(mainMenu, options, play);
		MenuPopups.Column(highscore, mainMenu);
		MenuPopups.Column(restart, options);

		GameObject extraTime = Panel("ExtraTimePanel", menu.transform);
		ExtraTimeController extraTimeController = extraTime.AddComponent<ExtraTimeController>();
		// This is the same ExtraTimeController the menu gets below, so the button and the menu
		// share it.
		Button<ButtonExtraTimeGetIt>("Popup/ButtonGetIt", extraTime.transform, 0f, -1f).Set("extraTimeController", extraTimeController);

		GameObject finish = Panel("LevelFinishPanel", menu.transform);
		// The locals are reused for the finish panel's own buttons.
		mainMenu = Button<ButtonIngameMainMenu>("ButtonMainMenu", finish.transform, -4f, -3f);
		restart = Button<ButtonRestart>("ButtonRestart", finish.transform, 0f, -3f);
		play = Button<ButtonLevelFinishPlay>("ButtonPlay", finish.transform, 4f, -3f);
		highscore = Button<ButtonLocalHighscore>("ButtonLocalHighscore/ButtonLocalHighscore", finish.transform, 6f, 3f);
		MenuPopups.Row(mainMenu, restart, play);
		MenuPopups.Column(highscore, play);
		AddCupDisplay(finish.transform);
		SceneKit.Text("ScoreText", finish.transform, 0f, -1.5f).gameObject.AddComponent<LevelFinishScoreDisplay>();
		GameObject newRecord = SceneKit.Make("NewRecord", finish.transform, 4f, 1f);
		GameObject newChapter = SceneKit.Make("NewChapter", finish.transform, -4f, 1f);
		// Both are hidden here and handed to the menu controller below.
		newRecord.SetActive(false);
		newChapter.SetActive(false);

		// the lost panel's plain ButtonPlay does nothing and stays out of the links
		GameObject lost = Panel("LevelLostPanel", menu.transform);
		mainMenu = Button<ButtonIngameMainMenu>("ButtonMainMenu", lost.transform, -4f, -3f);
		restart = Button<ButtonRestart>("ButtonRestart", lost.transform, 0f, -3f);
		highscore = Button<ButtonLocalHighscore>("ButtonLocalHighscore/ButtonLocalHighscore", lost.transform, 6f, 3f);
		Button<ButtonBase>("ButtonPlay", lost.transform, 4f, -3f);
		MenuPopups.Row(mainMenu, restart);
		MenuPopups.Column(highscore, restart);

		// Added after every panel exists, so each Set can point at them. The four option popups
		// differ only in their first two arguments, which match the gamepad and NoVib variants in
		// the field names.
		menu.AddComponent<IngameMenuController>()
			.Set("extraTimeController", extraTimeController)
			.Set("menuAnimation_Pause", Animation(pause))
			.Set("menuAnimation_ExtraTime", Animation(extraTime))
			.Set("menuAnimation_LevelLost", Animation(lost))
			.Set("menuAnimation_LevelFinished", Animation(finish))
			.Set("newRecord", newRecord)
			.Set("newChapter", newChapter)
			.Set("popupOptionsTouchPrefab", MenuPopups.Options(false, true, true))
			.Set("popupOptionsTouchPrefabNoVib", MenuPopups.Options(false, false, true))
			.Set("popupOptionsGamepadPrefab", MenuPopups.Options(true, true, true))
			.Set("popupOptionsGamepadPrefabNoVib", MenuPopups.Options(true, false, true))
			.Set("popupGamepadSensitivityPrefab", MenuPopups.GamepadSensitivity(true))
			.Set("popupGamepadInfoPrefab", MenuPopups.Info("GamepadInfo", true))
			.Set("popupKeyboardInfoPrefab", MenuPopups.Info("KeyboardInfo", true))
			.Set("menuConsistentGUIHolderPrefab", SceneKit.Template("IngameGUIHolder", () =>
			{
				// Built once through Template; it holds only an empty CupDisplay.
				GameObject holder = SceneKit.Make("MenuConsistentGUIHolder");
				SceneKit.Make("CupDisplay", holder.transform);
				return holder;
			}))
			.Set("popupHighscorePanelPrefab", AchievementScenes.HighscorePopup("IngameHighscorePopup", X, Y, LevelScene.UILayer));
	}

	static GameObject Panel(string name, Transform menu)
	{
		GameObject panel = SceneKit.Make(name, menu);
		panel.SetActive(false);
		return panel;
	}

	// A panel's menu animation, without tweens (blank art has nothing to move).
	static MenuAnimation Animation(GameObject panel)
	{
		return panel.AddComponent<MenuAnimation>().Set("animation", new List<MenuAnimation.MenuAnimationStruct>());
	}

	// The cups of the finish panel with the time left (Banner/TimeText) beside it.
	static void AddCupDisplay(Transform finish)
	{
		SceneKit.Text("TimeText", SceneKit.Make("Banner", finish, 0f, 3f).transform, 0f, 0f);
		GameObject cups = SceneKit.Make("CupDisplay", finish, 0f, 1f);
		// Cups 1 to 3 sit at x -2, 0 and 2. Each has hidden BlingBling and star children and its
		// own text below.
		for (int i = 1; i <= 3; i++)
		{
			GameObject cup = SceneKit.Art("Cup_" + i, 1.5f, 1.5f, cups.transform, -4f + 2f * i, 0f);
			SceneKit.Make("BlingBling", cup.transform).SetActive(false);
			SceneKit.Make("Cup" + i + "_Stars", cup.transform).SetActive(false);
			SceneKit.Text("Cup" + i + "_Text", cup.transform, 0f, -1f);
		}
		// The empty and full cups use two separate blanks of the cup's size.
		cups.AddComponent<LevelFinishCupDisplay>().Set("emptyCup", SceneKit.Blank(1.5f, 1.5f)).Set("fullCup", SceneKit.Blank(1.5f, 1.5f));
	}
}
