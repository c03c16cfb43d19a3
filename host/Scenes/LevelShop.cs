using UnityEngine;

// The shop's popups in a level: the ingame menu shows the not-enough-money popup when a ball costs more than the
// coins (BallSelection), and the coin shop from the "+" button or the popup's shop button.
public static class LevelShop
{
	public static void AddPopups(IngameMenuController menu)
	{
		menu.Set("popupNotEnoughMoneyPrefab", ShopScenes.NotEnoughMoney(true))
			.Set("popupCoinShopPanelPrefab", ShopScenes.CoinShop(true));
	}
}
