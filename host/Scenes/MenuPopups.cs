using UnityEngine;

// The prefabs of the main menu: what GameController instantiates on start, the GUI holder and the popups of MenuControllerParent.
public static class MenuPopups
{
	/// <summary>A clickable button: blank sprite, box collider and the button script.</summary>
	public static T Button<T>(string name, Transform parent, float x, float y, float w = 1.5f, float h = 1f) where T : ButtonBase
	{
		T button = SceneKit.Sprite(name, parent, x, y, w, h).AddComponent<T>();
		button.Set("clickSound", SceneKit.Clip("click"));
		return button;
	}

	/// <summary>Links buttons for keyboard and gamepad navigation, top to bottom.</summary>
	public static void Column(params ButtonBase[] buttons)
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			if (i > 0) buttons[i].onUp = buttons[i - 1].gameObject;
			if (i < buttons.Length - 1) buttons[i].onDown = buttons[i + 1].gameObject;
		}
	}

	/// <summary>Links buttons for keyboard and gamepad navigation, left to right.</summary>
	public static void Row(params ButtonBase[] buttons)
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			if (i > 0) buttons[i].onLeft = buttons[i - 1].gameObject;
			if (i < buttons.Length - 1) buttons[i].onRight = buttons[i + 1].gameObject;
		}
	}

	// ---- GameController's instantiatedOnStart: the objects that live through every scene ----

	public static GameObject[] InstantiatedOnStart()
	{
		return new[]
		{
			SceneKit.Template("Fade", () =>
			{
				GameObject fade = new GameObject("Fade");
				fade.AddComponent<Fade>();
				GameObject overlay = SceneKit.Make("Overlay", fade.transform, 0f, 0f, -9f);
				SceneKit.Art(overlay, 20f, 12f).color = Color.black;
				TweenAlphaSprite tween = overlay.AddComponent<TweenAlphaSprite>();
				tween.from = 0f;
				tween.to = 1f;
				tween.duration = 0.45f;
				tween.enabled = false;
				return fade;
			}),
			SceneKit.Template("InputController", () =>
			{
				GameObject input = new GameObject("InputController");
				input.AddComponent<InputController>().gamepadSmoothCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(360f, 1f));
				return input;
			}),
			SceneKit.Template("Cursor", () =>
			{
				GameObject cursor = new GameObject("Cursor");
				cursor.AddComponent<Cursor>();
				return cursor;
			}),
			SceneKit.Template("PersistentObjects", () =>
			{
				// the controllers that do not keep themselves alive ride on MakeObjectPersistent
				GameObject persistent = new GameObject("PersistentObjects");
				persistent.AddComponent<MakeObjectPersistent>();
				SceneKit.Make("AchievementsController", persistent.transform).AddComponent<AchievementsController>();
				SceneKit.Make("ScreenInfo", persistent.transform).AddComponent<ScreenInfo>();
				SceneKit.Make("CustomizationController", persistent.transform).AddComponent<CustomizationController>();
				AchievementScenes.HudDisplays(persistent.transform);
				return persistent;
			}),
		};
	}

	// ---- GameController's instantiatedOnStartAsChild (index 1 must carry SpinnerDisplayLoading) ----

	public static GameObject[] InstantiatedOnStartAsChild()
	{
		return new[]
		{
			SceneKit.Template("Overlay", () =>
			{
				// the dark overlay behind popups; no collider, so it blocks no click
				GameObject overlay = new GameObject("Overlay");
				SceneKit.Art(overlay, 20f, 12f).color = new Color(0f, 0f, 0f, 0.5f);
				overlay.AddComponent<OverlayController>();
				return overlay;
			}),
			SceneKit.Template("SpinnerDisplayLoading", () =>
			{
				GameObject spinner = new GameObject("SpinnerDisplayLoading");
				SceneKit.Art(spinner, 1f, 1f);
				spinner.AddComponent<SpinnerDisplayLoading>();
				return spinner;
			}),
		};
	}

	// ---- MenuControllerParent.menuConsistentGUIHolderPrefab: coin display and cup display ----

	public static GameObject GuiHolder()
	{
		return SceneKit.Template("MenuGUIHolder", () =>
		{
			GameObject holder = SceneKit.Make("MenuGUIHolder", null, 0f, 0f, -1f);

			GameObject coins = SceneKit.Make("CoinDisplay", holder.transform);
			coins.AddComponent<Positioning>().Set("positionFactors", new Vector2(0.85f, 0.93f));
			GameObject leftPart = SceneKit.Make("CoinDisplayLeftPart", SceneKit.Make("CoinDisplayLeftPartHolder", coins.transform).transform, -1.2f, 0f);
			PurchasePlusButton plus = Button<PurchasePlusButton>("CoinPlus", leftPart.transform, 0f, 0f, 0.8f, 0.8f);
			SceneKit.Art(SceneKit.Make("ButtonA", plus.transform, 0.3f, -0.3f), 0.3f, 0.3f);
			GameObject rightPart = SceneKit.Make("CoinDisplayRightPart", SceneKit.Make("CoinDisplayRightPartHolder", coins.transform).transform, 0.5f, 0f);
			SceneKit.Text("CoinText", rightPart.transform);
			coins.AddComponent<CoinDisplay>();

			GameObject cups = SceneKit.Make("CupDisplay", holder.transform);
			GameObject cupLeft = SceneKit.Make("CupDisplayLeftPart", cups.transform);
			cupLeft.AddComponent<Positioning>().Set("positionFactors", new Vector2(0.6f, 0.93f));
			SceneKit.Art(SceneKit.Make("CupIcon", cupLeft.transform, -0.5f, 0f), 0.6f, 0.6f);
			SceneKit.Text("CupDisplayNumber", cupLeft.transform, 0.3f, 0f);
			cups.AddComponent<CupDisplayTop>();
			return holder;
		});
	}

	// ---- Popups ----

	/// <summary>A popup root: PopupBase2 (or a subclass) that scales in with its TweenScale, in front of the menu.</summary>
	public static T PopupRoot<T>(string name, out GameObject root, float x = 0f, float y = 0f, float z = -5f) where T : PopupBase2
	{
		root = SceneKit.Make(name, null, x, y, z);
		SceneKit.Art(SceneKit.Make("Background", root.transform, 0f, 0f, 0.5f), 10f, 7f);
		TweenScale scale = root.AddComponent<TweenScale>();
		scale.from = new Vector3(0.5f, 0.5f, 1f);
		scale.to = Vector3.one;
		scale.duration = 0.25f;
		T popup = root.AddComponent<T>();
		popup.scaleAnimation = scale;
		return popup;
	}

	/// <summary>A popup's template, built once; in a level (key "...Ingame") on the UI layer.</summary>
	public static GameObject PopupTemplate(string name, bool ingame, System.Func<GameObject> build)
	{
		return SceneKit.Template(name + (ingame ? "Ingame" : ""), () => ingame ? SceneKit.Layer(build(), LevelScene.UILayer) : build());
	}

	static ButtonClosePopup2 CloseButton<T>(Transform parent, PopupBase2 popup) where T : ButtonClosePopup2
	{
		T close = Button<T>("ButtonClose", parent, 4.2f, 2.8f, 0.8f, 0.8f);
		close.Set("myPopup", popup);
		return close;
	}

	/// <summary>The analytics question: ButtonYes, ButtonNo and ButtonPrivacyPolicy right below the AnalyticsPopup.</summary>
	public static GameObject Analytics()
	{
		return SceneKit.Template("AnalyticsPopup", () =>
		{
			GameObject root;
			PopupRoot<AnalyticsPopup>("AnalyticsPopup", out root);
			SceneKit.Text("Text", root.transform, 0f, 1.5f);
			ButtonBase yes = Button<ButtonAnalyticsYes>("ButtonYes", root.transform, -2f, -1f);
			ButtonBase no = Button<ButtonAnalyticsNo>("ButtonNo", root.transform, 2f, -1f);
			ButtonBase privacy = Button<ButtonAnalyticsPrivacyPolicy>("ButtonPrivacyPolicy", root.transform, 0f, -2.5f, 3f, 0.6f);
			Row(yes, no);
			yes.onDown = privacy.gameObject;
			no.onDown = privacy.gameObject;
			privacy.onUp = yes.gameObject;
			return root;
		});
	}

	/// <summary>Options for touch and mouse (ButtonToggleSound first) or gamepad (ButtonToggleMusic first), with or without the vibration toggle;
	/// in a level on the UI layer.</summary>
	public static GameObject Options(bool gamepad, bool vibration, bool ingame = false)
	{
		string name = (gamepad ? "OptionsGamepad" : "OptionsTouch") + (vibration ? "" : "NoVib");
		return PopupTemplate(name, ingame, () =>
		{
			GameObject root;
			PopupBase2 popup = PopupRoot<PopupBase2>(name, out root);
			Transform panel = SceneKit.Make("Popup", root.transform).transform;
			var buttons = new System.Collections.Generic.List<ButtonBase>();
			float y = 3.1f;
			if (gamepad)
			{
				buttons.Add(Toggle<ButtonOptionsToggleMusic>("ButtonToggleMusic", panel, y -= 1.1f));
				buttons.Add(Toggle<ButtonOptionsToggleSound>("ButtonToggleSound", panel, y -= 1.1f));
			}
			else
			{
				buttons.Add(Toggle<ButtonOptionsToggleSound>("ButtonToggleSound", panel, y -= 1.1f));
				buttons.Add(Toggle<ButtonOptionsToggleMusic>("ButtonToggleMusic", panel, y -= 1.1f));
			}
			if (vibration) buttons.Add(Toggle<ButtonOptionsToggleVibration>("ButtonToggleVibration", panel, y -= 1.1f));
			if (gamepad)
			{
				buttons.Add(Button<ButtonOptionsGamepad>("ButtonGamepad", panel, 0f, y -= 1.1f, 3f, 0.9f));
				buttons.Add(Button<ButtonOptionsGamepadSensitivity>("ButtonGamepadSensitivity", panel, 0f, y -= 1.1f, 3f, 0.9f));
			}
			else
			{
				buttons.Add(Button<ButtonOptionsKeyboard>("ButtonKeyboard", panel, 0f, y -= 1.1f, 3f, 0.9f));
			}
			buttons.Add(Button<ButtonOptionsInfo>("ButtonInfo", panel, 0f, y -= 1.1f, 3f, 0.9f));
			buttons.Add(CloseButton<ButtonCloseOptionMenu>(panel, popup));
			Column(buttons.ToArray());
			return root;
		});
	}

	static T Toggle<T>(string name, Transform parent, float y) where T : ButtonBase
	{
		T toggle = Button<T>(name, parent, 0f, y, 3f, 0.9f);
		SceneKit.Art(SceneKit.Make("ToggleOff", toggle.transform, 1f, 0f), 0.6f, 0.6f);
		toggle.Set("toggleOffSelectedColor", Color.red);
		return toggle;
	}

	/// <summary>An information popup (keyboard keys, gamepad buttons) with its close button; in a level on the UI layer.</summary>
	public static GameObject Info(string name, bool ingame = false)
	{
		return PopupTemplate(name, ingame, () =>
		{
			GameObject root;
			PopupBase2 popup = PopupRoot<PopupBase2>(name, out root);
			Transform panel = SceneKit.Make("Popup", root.transform).transform;
			SceneKit.Art(SceneKit.Make("Picture", panel), 6f, 4f);
			CloseButton<ButtonClosePopup>(panel, popup);
			return root;
		});
	}

	/// <summary>The gamepad sensitivity popup: Popup/Slider, selected first, and the close button; in a level on the UI layer.</summary>
	public static GameObject GamepadSensitivity(bool ingame = false)
	{
		return PopupTemplate("GamepadSensitivity", ingame, () =>
		{
			GameObject root;
			PopupBase2 popup = PopupRoot<PopupBase2>("GamepadSensitivity", out root);
			Transform panel = SceneKit.Make("Popup", root.transform).transform;
			ButtonBase slider = Button<ButtonBase>("Slider", panel, 0f, 0f, 6f, 0.6f);
			ButtonBase close = CloseButton<ButtonClosePopup>(panel, popup);
			slider.onUp = close.gameObject;
			close.onDown = slider.gameObject;
			return root;
		});
	}
}
