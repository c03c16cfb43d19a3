/*
 * Fills in one coin shop entry. The coin amount comes from the scroller's cost table, keyed by the
 * item's numeric id. The price is set once the shop has loaded as many items as the table has
 * entries. Ids 0 to 4 map to store products whose price text comes from the shop data, while 5 and
 * 6 use localized labels. For Thai, Spanish and French, Start turns off the price text's locale
 * adjustment, and setPrices turns it back on only for the "!get it!" result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;



public class TextSettingScript : MonoBehaviour {

    Dictionary<int, string> itemCostsDict = new Dictionary <int, string>();

    private string itemID;
    private string plusCoins;
    private string costRealMoney;
    private CCText coinsText;
    private CCText costText;

    CoinShopScript onlineShopData;
    ScrollSelectionCoinShop coinShopSwipeScript;
	[SerializeField] GameObject textPreis;

    bool settedPrices = false;

    void Start()
    {
		if(textPreis != null)
		{
			if(TBLocalization.currentLocale.LanguageCode == "th" || TBLocalization.currentLocale.LanguageCode == "es" || TBLocalization.currentLocale.LanguageCode == "fr")
			{
					textPreis.GetComponent<TBLocaleAdjust>().enabled = false;
			}
		}
        onlineShopData = transform.parent.transform.parent.GetComponent<CoinShopScript>();
        coinShopSwipeScript = transform.parent.GetComponent<ScrollSelectionCoinShop>();
        itemCostsDict = coinShopSwipeScript.GetItemCostsDict();

        coinsText = transform.FindChild("TextCoins").GetComponent<CCText>();
		costText = transform.FindChild("TextPreis").GetComponent<CCText>();
        itemID = gameObject.GetComponent<SwipeSelectionItem>().GetItemId();

        // int.Parse requires a numeric id; an id missing from the table leaves plusCoins null, and
        // that null becomes the coin text.
        if (itemCostsDict.ContainsKey(int.Parse(itemID)))
        {
            plusCoins = itemCostsDict[int.Parse(itemID)];
        }

        coinsText.Text = plusCoins;    

    }

    void Update()
    {
        // Polls each frame until the shop's item count equals the table size, then sets the prices
        // exactly once.
        if(!settedPrices && onlineShopData.GetShopItemsCount() == itemCostsDict.Count())
        {
            setPrices();
            settedPrices = true;
        }
    }

    public void setPrices()
    {
        // IAP DATEN AUSLESEN
        if (itemID == "0")
        {
            costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.coinpackage01");
        }
        else if (itemID == "1")
        {
            costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.coinpackage02");
        }
        else if (itemID == "2")
        {
            costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.coinpackage03");
        }
        else if (itemID == "3")
        {
            costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.coinpackage04");
        }
        else if (itemID == "4")
        {
            costRealMoney = onlineShopData.GetShopItemData("com.hg.spsfootball.removeads");
        }
        else if (itemID == "5")
        {
            costRealMoney = TBLocalization.Instance.Get("T_LIKE_US", costText);
        }
        else if (itemID == "6")
        {
            costRealMoney = TBLocalization.Instance.Get("T_FREE", costText);
        }

		// When the shop data returns "!get it!", a localized label is shown in its place instead
		// of the raw text.
		if (costRealMoney == "!get it!") 
		{
			if(textPreis != null)
			{
					if(TBLocalization.currentLocale.LanguageCode == "th" || TBLocalization.currentLocale.LanguageCode == "es" || TBLocalization.currentLocale.LanguageCode == "fr")
				{
						textPreis.GetComponent<TBLocaleAdjust>().enabled = true;
				}
			}
			costText.Text = TBLocalization.Instance.Get("T_INAPP_GET_IT", costText);
		}
		else 
		{
			costText.Text = costRealMoney;
		}      
    }
}
