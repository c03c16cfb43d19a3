/*
 * Three horizontal scroll selections live here: a ball picker that starts on its second item,
 * chapter panels that raise a menu-forward flag, and a coin shop. The coin shop removes items that
 * no longer apply before and after activation, tracked by label in itemCostsDict. It restores a
 * requested scroll position once per activation, using awakeFirst to keep Awake and the following
 * OnEnable from both doing it. Clicks, or ControlEnterUp each frame, on the selected item lead to
 * a like action, the offerwall or a billing purchase.
 */
using System;
using System.Linq;
using UnityEngine;

public class ScrollSelectionBalls : ScrollSelectionHorizontal {

	// Use this for initialization
	protected override void Awake () 
    {
        var isSloth = true;
        base.Awake();
        if (isSloth)
        {
            // Runs after base.Awake, which computes the anchor points and scroll limits, and
            // selects index 1, the second item.
            this.ScrollToItem(1, true);
        }
        else
        {
            this.ScrollToItem(0, true);
        }
	}

    protected override void ClickedOnSelection()
    {
        // The base click handler runs first; the checks below then test where the first touch
        // landed in world space.
        base.ClickedOnSelection();

        // check for click on left rack
        if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x > ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.44f)
        {

            if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x < ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.555f)
            {

                if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).y > ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.197f)
                {

                    if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).y < ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.469f)
                    {

                    }
                }
            }
        }
    }
}

public class ScrollSelectionChapterPanels : ScrollSelectionHorizontal 
{
    protected override void ClickedOnSelection()
    {
        base.ClickedOnSelection();
        // check for click on left arrow
        if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x > ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.45f)
        {
            // Accepts touches between 45% and 55% of the screen width from the left edge. For
            // example, with cameraLeft -5 and width 10, x must lie between -0.5 and 0.5.
            if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x < ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.55f)
            {
                MenuController.MenuForwardButtonPressed = true;
            }
        }
    }
}

/// <summary>
/// Coin shop specific script used for steering controll.
/// </summary>
public class ScrollSelectionCoinShop : ScrollSelectionHorizontal
{
    /// <summary>
    /// Static, so all coin shop instances share it; when false, Awake and OnEnable remove the
    /// offerwall item.
    /// </summary>
    private static bool offerwallEnable = true;

    public static ScrollSelectionCoinShop instance { get; private set; }

    public static bool GetOfferWallStatus()
    {
        return offerwallEnable;
    }

    public CoinShopScript coinShop;
    public GameObject itemButton;
    public SwipeSelectionItem itemScript;

    private bool awakeFirst;

    /// <summary>
    /// Maps the numeric item id, parsed from each item's SwipeSelectionItem.GetItemId, to a label.
    /// SetInstallation searches by label and takes the first match, so labels should stay unique.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, string> itemCostsDict = new System.Collections.Generic.Dictionary<int, string>()
    {
        { 0, "500" },
        { 1, "2700" },
        { 2, "5000" },
        { 3, "12500" },
        { 4, "Remove Ads" },
        { 5, "100" },
        { 6, "offerwall" }
    };

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes by callers affect later SetInstallation
    /// lookups.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, string> GetItemCostsDict()
    {
        return itemCostsDict;
    }

    // Use this for initialization
	protected override void Awake () 
    {
        // The first instance keeps the static reference; later instances do not replace it.
        if (instance == null)
        {
            instance = this;
        }

        // Removing before base.Awake lets its scroll limits and itemPoints.Init see only the
        // remaining items. RemoveItemFromSelection skips SetNewItemCount while the base is not yet
        // initialized.
        if(GameController.instance.GetAdsAwayStatus())
        {
            this.SetInstallation("Remove Ads");
        }
        if(GameController.instance.GetLikedUsStatus)
        {
            this.SetInstallation("100");
        }
        if (!GetOfferWallStatus())
        {
            this.SetInstallation("offerwall");
        }

        base.Awake();
        // link to coin shop is important
        this.coinShop = transform.parent.GetComponent<CoinShopScript>();

        // Unsubscribed in OnDestroy so the static event does not call into a destroyed object.
        GameController.OnAdsDisable += EliminateAdsShopItem;

        if ( ! this.awakeFirst)
        {
            Debug.Log("Scroll to Item on Awake");
            // A negative value means no item was requested, so the selection falls back to the
            // last remaining item.
            if (GameController.GetScrollToItemCoinShop() >= 0)
            {
                this.ScrollToItem(GameController.GetScrollToItemCoinShop(), true);
            }
            else
            {
                this.ScrollToItem(this.selectionItems.Count - 1, true);
            }
            this.awakeFirst = true;
        }
    }

    private void OnDestroy()
    {
        instance = null;
        GameController.OnAdsDisable -= EliminateAdsShopItem;
    }

    private void OnEnable()
    {
        if(GameController.instance.GetAdsAwayStatus())
        {
            this.SetInstallation("Remove Ads");
        }
        if(GameController.instance.GetLikedUsStatus)
        {
            this.SetInstallation("100");
        }
        if(!offerwallEnable)
        {
            this.SetInstallation("offerwall");
        }
        // Unity calls OnEnable right after the first Awake, which has already scrolled and set
        // awakeFirst. That call only clears the flag, and later re-enables scroll again.
        if ( ! this.awakeFirst)
        {
            Debug.Log("Scroll to Item on Enable");
            if (GameController.GetScrollToItemCoinShop() >= 0)
            {
                this.ScrollToItem(GameController.GetScrollToItemCoinShop(), true);
            }
            else
            {
                this.ScrollToItem(this.selectionItems.Count - 1, true);
            }
        }
        else
        {
            this.awakeFirst = false;
        }
    }

    /// <summary>
    /// Sets the behaviour of ScrollSelection after sliding.
    /// </summary>
    protected override void ClickedOnSelection()
    {
        base.ClickedOnSelection();

        // In the menu, the hit area is the selected item's ItemBackground renderer bounds centered
        // on this transform. For example, a width of 4 at x 0 accepts x between -2 and 2.
        if (GameController.currentGameState.Equals(GameState.MENU))
        {
            // check for click on the item background
            itemButton = selectedItem.transform.FindChild("ItemBackground").gameObject;
            if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x > transform.position.x -
                itemButton.GetComponent<Renderer>().bounds.size.x / 2)
            {
                if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x < transform.position.x +
                    itemButton.GetComponent<Renderer>().bounds.size.x / 2)
                {
                    if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).y > transform.position.y -
                        itemButton.GetComponent<Renderer>().bounds.size.y / 2)
                    {
                        if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).y < transform.position.y +
                            itemButton.GetComponent<Renderer>().bounds.size.y / 2)
                        {
                            this.OnClickEvent();
                        }
                    }
                }
            }
        }

        else if (GameController.currentGameState.Equals(GameState.INGAME))
        {

            // In game, fixed screen fractions are used instead: 44% to 55.5% of the width and 31%
            // to 65% of the height.
            if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x > ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.44f)
            {

                if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x < ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.555f)
                {
                    if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).y > ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.31f)
                    {

                        if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).y < ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.65f)
                        {
                            this.OnClickEvent();
                        }
                    }
                }
            }
        }
    }
    
    private void OnClickEvent()
    {
        // The item id string is parsed as an int and mapped by coinShop.GetShopItemID to "free",
        // "offerwall" or a product id for billing.
        itemScript = selectedItem.GetComponent<SwipeSelectionItem>();
        var currentItemID = itemScript.GetItemId();
        Debug.Log(coinShop.GetShopItemID(int.Parse(currentItemID)));

        //Check if it's the free item
        if (coinShop.GetShopItemID(int.Parse(currentItemID)) == "free")
        {
            //This will cause item to eliminate
            this.SetInstallation("100");
            //Like us
            GameController.FacebookLikedUs();
        }
        else if (coinShop.GetShopItemID(int.Parse(currentItemID)) == "offerwall")
        {
            SpinnerDisplayLoading.SetSpinnerEnabled(true);
            VirtualCurrencyController.OpenOfferwall();
        }
        else
        {
            SpinnerDisplayLoading.SetSpinnerEnabled(true);
			// Requests a purchase of the product id returned by GetShopItemID, passing the module
			// name string.
			miberen.AbstractManager<galrerel.BillingManager, miberen.BillingConnector, galrerel.BillingManager.Delegate>.Instance.RequestPurchase(coinShop.GetShopItemID(int.Parse(currentItemID)), "MyBillingModule");
        }
    }

    /// <summary>
    /// Looks up the dictionary key for the label and destroys each selection item whose parsed id
    /// equals it. For example, "Remove Ads" gives key 4, which removes the item whose id is "4".
    /// </summary>
    public void SetInstallation(string _value)
    {
        var tempRemoveKey = itemCostsDict.FirstOrDefault(x => x.Value == _value).Key;

        for (int i = 0; i <= this.selectionItems.Count - 1; i++)
        {

            if (int.Parse(this.selectionItems[i].gameObject.GetComponent<SwipeSelectionItem>().GetItemId()) == tempRemoveKey)
            {
                RemoveItemFromSelection(i);
            }
        }
    }

    /// <summary>
    /// Handler for GameController.OnAdsDisable; it removes the ad-removal item once ads are
    /// disabled.
    /// </summary>
    public void EliminateAdsShopItem()
    {
        SetInstallation("Remove Ads");
    }
    
    /// <summary>
    /// The base Update calls this last each frame, so ControlEnterUp runs the same purchase path as
    /// a click on the selected item, without any hit test.
    /// </summary>
    protected override void ScrollSelectionUpdate()
    {
        if (InputController.ControlEnterUp)
        {
            OnClickEvent();
        }
    }
}
