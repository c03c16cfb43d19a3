/*
 * Popup that shows one of two coin packages, then tweens into place after hiding. Start runs only
 * while the offer wall status is on. Outside the main MenuController, it switches to the 12500
 * package only if a "ShopTeaserPopup" exists and coins plus 5000 would still fall short of its
 * outfit price. For example, 3000 + 5000 = 8000 against a price of 10000 switches. In the main
 * menu it shows the 5000 package. Either way, packageLeft's onLeft and onRight are pointed at the
 * package shown.
 */
using UnityEngine;

public class NEM_Script : PopupBase2
{

	[SerializeField]
	GameObject package5000;
	[SerializeField]
	GameObject package12500;

	[SerializeField]
	ButtonBase packageLeft;

	[SerializeField]
	TweenPositioningScript posTween;

	protected override void Start ()
	{
		base.Start ();
		if (ScrollSelectionCoinShop.GetOfferWallStatus())
		{

			if(MenuControllerParent.currentMenuController != MenuController.instance)
			{
				GameObject popupObject = GameObject.Find("ShopTeaserPopup");
				if(popupObject != null)
				{
					PopupShopTeaser popup = popupObject.GetComponent<PopupShopTeaser>();
					if(GameController.instance.PlayerCoins + 5000 <popup.outfitPrice )
					{
						packageLeft.onRight = package12500;
						packageLeft.onLeft = package12500;
						package5000.SetActive(false);
						package12500.SetActive(true);
					}
				}
			}
			else
			{
				packageLeft.onRight = package5000;
				packageLeft.onLeft = package5000;
				package5000.SetActive(true);
				package12500.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The tween runs only when the app start count is exactly 2. When it finishes, the position
	/// factors are set to 0.5, 0.5 and the finish callback is detached.
	/// </summary>
	public override void Hide ()
	{
		base.Hide ();

		if(GameController.instance.appStartCount == 2)
		{
			posTween.enabled = true;
			posTween.PlayForward();
			posTween.SetOnFinished(new EventDelegate.Callback(OnTweenPositionFinished));
		}
	}

	public void OnTweenPositionFinished ()
	{
		GetComponent<Positioning>().SetPositionFactors(.5f,.5f);
		posTween.RemoveOnFinished(new EventDelegate(new EventDelegate.Callback(OnTweenPositionFinished)));
	}

}
