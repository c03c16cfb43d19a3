using UnityEngine;

/// <summary>
/// This button only switches to the coin collection page in the shop when clicked.
/// </summary>
public class NEM_ShopButton : ButtonBase
{
	protected override void OnButtonStart()
	{
		base.OnButtonStart();
		selectedIcon = SpriteLoader.GetSprite("button_elements", "screens_icon_cart_sel");
		selectedBackground = SpriteLoader.GetSprite("button_elements", "screens_button_start_sel");
		normalBackground = SpriteLoader.GetSprite("button_elements", "screens_button_start_unsel");
	}

	protected override void OnButtonUp()
	{
	    // The coin category is stored as the scroll target before the popup closes and the coin
	    // shop opens.
	    GameController.SetScrollToItemCoinShop((int)ShopPopupController.ShopCategory.COINS);
		
		MenuControllerParent.currentMenuController.CloseLastPopup();
		MenuControllerParent.OpenCoinshop(true);
	}

	/// <summary>
	/// Empty override: nothing runs per frame for this button.
	/// </summary>
	protected override void OnButtonUpdate()
	{
	}
}
