using System.Collections.Generic;
using UnityEngine;

// The shop: the coin-shop and not-enough-money popups of MenuControllerParent, and the scene "ShopPopupScreen"
// (the shop teaser GameController shows between levels).
public static class ShopScenes
{
	// the coin shop's items, in CoinShopScript's order: four coin packs, remove ads, like us, offerwall
	public const int CoinShopItemCount = 7;

	/// <summary>
	/// COINSHOP: CoinShopScript with the ScrollSelectionCoinShop of its seven items (ItemBackground, TextCoins, TextPreis),
	/// the item points, the restore and the close button. MenuControllerParent instantiates it at the origin, so its parts
	/// sit in front of the menu. In a level it is on the UI layer.
	/// </summary>
	public static GameObject CoinShop(bool ingame = false)
	{
		return MenuPopups.PopupTemplate("CoinShop", ingame, () =>
		{
			GameObject root;
			PopupBase2 popup = MenuPopups.PopupRoot<PopupBase2>("CoinShop", out root, 0f, 0f, 0f);
			root.transform.FindChild("Background").localPosition = new Vector3(0f, 0f, -4.5f);
			root.AddComponent<CoinShopScript>();

			GameObject scroll = SceneKit.Make("ScrollSelection", root.transform, 0f, 0.5f, -5f);
			SceneKit.Box(scroll, 9f, 3.5f);
			var items = new List<GameObject>();
			for (int i = 0; i < CoinShopItemCount; i++)
			{
				GameObject item = SceneKit.Make("Item" + i, scroll.transform, 0f, 0f, -0.1f);
				item.AddComponent<SwipeSelectionItem>().Set("itemId", i.ToString());
				SceneKit.Art(SceneKit.Make("ItemBackground", item.transform), 2.4f, 3f);
				SceneKit.Text("TextCoins", item.transform, 0f, 0.8f);
				CCText price = SceneKit.Text("TextPreis", item.transform, 0f, -1f);
				price.gameObject.AddComponent<TBLocaleAdjust>();
				item.AddComponent<TextSettingScript>().Set("textPreis", price.gameObject);
				items.Add(item);
			}

			GameObject points = SceneKit.Make("ItemPoints", root.transform, 0f, -1.8f, -5f);
			ShopItemPoints itemPoints = points.AddComponent<ShopItemPoints>()
				.Set("unselectedPoint", SceneKit.Blank(0.3f, 0.3f))
				.Set("selectedPoint", SceneKit.Blank(0.3f, 0.3f))
				.Set("pointPrefab", SceneKit.Template("ShopItemPoint", () =>
				{
					GameObject point = new GameObject("ShopItemPoint");
					SceneKit.Art(point, 0.3f, 0.3f);
					return point;
				}))
				.Set("anchorOffset", 0.5f);

			ScrollSelectionCoinShop selection = scroll.AddComponent<ScrollSelectionCoinShop>();
			selection.Set("selectionItems", items);
			selection.Set("useScaleMiddleObject", true);
			selection.Set("anchorOffset", 3f);
			selection.Set("itemPoints", itemPoints);

			ButtonBase restore = MenuPopups.Button<ButtonCShopRestore>("ButtonRestore", root.transform, 0f, -2.8f, 2.5f, 0.8f);
			restore.transform.localPosition = new Vector3(0f, -2.8f, -5f);
			ButtonBase close = MenuPopups.Button<ButtonClosePopup2>("ButtonClose", root.transform, 4.2f, 2.8f, 0.8f, 0.8f);
			close.transform.localPosition = new Vector3(4.2f, 2.8f, -5f);
			close.Set("myPopup", popup);
			MenuPopups.Row(restore, close);
			return root;
		});
	}

	/// <summary>
	/// NOTENOUGHMONEY: NEM_Script with ButtonHolder/ButtonLeft (like us for 100 coins once, then the 2700 pack),
	/// ButtonRight with the 5000 pack (the 12500 pack in its place when the teased outfit needs more), the shop button
	/// and the close button. Positioning and its tween slide it away on Hide.
	/// </summary>
	public static GameObject NotEnoughMoney(bool ingame = false)
	{
		return MenuPopups.PopupTemplate("NotEnoughMoney", ingame, () =>
		{
			GameObject root;
			NEM_Script popup = MenuPopups.PopupRoot<NEM_Script>("NotEnoughMoney", out root);
			TweenPositioningScript slide = root.AddComponent<TweenPositioningScript>();
			slide.SetFromToValue(new Vector2(0.5f, 0.5f));
			slide.SetToToValue(new Vector2(0.5f, -0.5f));
			slide.duration = 0.3f;
			slide.enabled = false;
			SceneKit.Text("Text", root.transform, 0f, 2.5f, "T_NOT_ENOUGH_MONEY");
			Transform holder = SceneKit.Make("ButtonHolder", root.transform).transform;

			NEM_package left = MenuPopups.Button<NEM_package>("ButtonLeft", holder, -2.5f, 0.3f, 2.5f, 3f);
			GameObject free = SceneKit.Make("free", left.transform);
			SceneKit.Art(SceneKit.Make("img", free.transform, 0f, 0.5f), 1.5f, 1.5f);
			SceneKit.Text("TextPreis", free.transform, 0f, -1f);
			free.SetActive(false);
			GameObject standard = SceneKit.Make("standard", left.transform);
			CCText standardPrice = SceneKit.Text("TextPreis", standard.transform, 0f, -1f);
			standardPrice.gameObject.AddComponent<TBLocaleAdjust>();
			standard.SetActive(false);
			left.Set("packageId", "coinpackage02")
				.Set("textPreis", standardPrice.gameObject)
				.Set("LeftB_free", free)
				.Set("LeftB_standard", standard);

			NEM_package package5000 = Package("Package5000", holder, "coinpackage03");
			NEM_package package12500 = Package("Package12500", holder, "coinpackage04");
			package12500.gameObject.SetActive(false);

			ButtonBase shop = MenuPopups.Button<NEM_ShopButton>("ButtonShop", holder, 0f, -2.3f, 3f, 0.8f);
			ButtonBase close = MenuPopups.Button<ButtonClosePopup2>("ButtonClose", holder, 4.2f, 2.8f, 0.8f, 0.8f);
			close.Set("myPopup", popup);

			left.onRight = package5000.gameObject;
			left.onDown = shop.gameObject;
			package5000.onLeft = left.gameObject;
			package5000.onDown = shop.gameObject;
			package12500.onLeft = left.gameObject;
			package12500.onDown = shop.gameObject;
			shop.onUp = left.gameObject;
			MenuPopups.Row(shop, close);

			popup.Set("package5000", package5000.gameObject)
				.Set("package12500", package12500.gameObject)
				.Set("packageLeft", left)
				.Set("posTween", slide);
			return root;
		});
	}

	// A coin pack of the not-enough-money popup: HOLDER/ButtonRight with its price text.
	static NEM_package Package(string name, Transform holder, string packageId)
	{
		NEM_package button = MenuPopups.Button<NEM_package>("ButtonRight", SceneKit.Make(name, holder).transform, 2.5f, 0.3f, 2.5f, 3f);
		CCText price = SceneKit.Text("TextPreis", button.transform, 0f, -1f);
		price.gameObject.AddComponent<TBLocaleAdjust>();
		return button.Set("packageId", packageId).Set("textPreis", price.gameObject);
	}

	/// <summary>
	/// "ShopPopupScreen": PopupTeaserController with the coin display, the coin-shop and not-enough-money popups,
	/// Panel/ShopTeaserPopup (PopupShopTeaser, the first outfit not owned yet) and Panel/Buttons/ButtonYes, ButtonNo.
	/// Yes buys the outfit (or opens not-enough-money); No and Back decline and load the next scene.
	/// </summary>
	public static void BuildShopPopupScreen()
	{
		GameObject camera = SceneKit.Make("Camera", null, 0f, 0f, -10f);
		camera.tag = "MainCamera";
		Camera cam = camera.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 5f;

		GameObject go = SceneKit.Make("PopupTeaserController");
		Transform panel = SceneKit.Make("Panel", go.transform).transform;
		GameObject teaser = SceneKit.Make("ShopTeaserPopup", panel, 0f, 0.5f);
		SceneKit.Art(teaser, 8f, 5f);
		SceneKit.Art(SceneKit.Make("Outfit", teaser.transform, 0f, 0.5f, -0.1f), 2f, 2.4f);
		SceneKit.Text("Text", teaser.transform, 0f, 2f, "T_SHOP_TEASER");
		Transform buttons = SceneKit.Make("Buttons", panel).transform;
		ButtonBase yes = MenuPopups.Button<ButtonShopTeaserYes>("ButtonYes", buttons, -2f, -2.8f, 2.5f, 1f);
		ButtonBase no = MenuPopups.Button<ButtonShopTeaserNo>("ButtonNo", buttons, 2f, -2.8f, 2.5f, 1f);
		MenuPopups.Row(yes, no);

		go.AddComponent<PopupTeaserController>()
			.Set("teaser", teaser.AddComponent<PopupShopTeaser>())
			.Set("menuConsistentGUIHolderPrefab", MenuPopups.GuiHolder())
			.Set("popupCoinShopPanelPrefab", CoinShop())
			.Set("popupNotEnoughMoneyPrefab", NotEnoughMoney())
			.Set("buttonSoundPositive", SceneKit.Clip("positive"))
			.Set("buttonSoundNegative", SceneKit.Clip("negative"));
	}
}
