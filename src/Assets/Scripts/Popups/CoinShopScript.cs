using UnityEngine;
using galrerel;

/// <summary>
/// Holds the items of the coin shop, in the order of the shop's item ids, and reads their prices from the store.
/// </summary>
public class CoinShopScript : MonoBehaviour {

    /// <summary>
    /// Callers index this array. "free" and "offerwall" are not store products, so GetShopItemData
    /// finds no price for them.
    /// </summary>
    private string[] shopItemIDs = new string[]
    {
        "com.hg.spsfootball.coinpackage01",
        "com.hg.spsfootball.coinpackage02",
        "com.hg.spsfootball.coinpackage03",
        "com.hg.spsfootball.coinpackage04",
        "com.hg.spsfootball.removeads",
        "free",
        "offerwall"
    };

    public string GetShopItemID(int index)
    {
        return shopItemIDs[index];
    }

    public int GetShopItemsCount()
    {
        return shopItemIDs.Length;
    }

    /// <summary>
    /// An unknown id, or an item without a price, returns the fallback text "!get it!".
    /// </summary>
    public string GetShopItemData(string productId)
    {
        BillingManager.PurchaseItem item = null;
        BillingManager.Instance.GetAvailableItems("MyBillingModule").TryGetValue(productId, out item);

        var costText = "!get it!";

        if (item != null && !string.IsNullOrEmpty(item.getItemPrice()))
        {
            costText = item.getItemPrice();
        }

        return costText;
    }
}
