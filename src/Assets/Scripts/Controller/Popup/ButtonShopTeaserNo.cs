/*
 * On release, declines the shop teaser found by name at start, loading the next level.
 */
using UnityEngine;

public class ButtonShopTeaserNo : ButtonBase
{
	private PopupShopTeaser shopTeaser;

	protected override void OnButtonStart()
	{
		shopTeaser = GameObject.Find("ShopTeaserPopup").GetComponent<PopupShopTeaser>();
	}

	protected override void OnButtonUp()
	{
		shopTeaser.NotBoughtButtonAction();
	}
}
