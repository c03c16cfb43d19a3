/*
 * A shop button whose behaviour depends on its object name. "ButtonRight" shows the price of its
 * configured package and buys it on release. "ButtonLeft" first offers a free like reward, and
 * once the player has liked, it shows and buys a fixed second package. Prices come from the
 * billing module's available items, with localized "get it" text when no price is known. OnEnable,
 * OnButtonStart and OnButtonUp all read the liked status from GameController to choose which
 * left-button child is shown.
 */
using UnityEngine;

public class NEM_package : ButtonBase
{
    public static NEM_package instance;

    private bool facebookUsed;

    private CCText packageCostText;
    private CCText facebookText;

    [SerializeField] private GameObject textPreis;
    [SerializeField] private GameObject LeftB_standard;
    [SerializeField] private GameObject LeftB_free;

    [SerializeField]
    private string packageId;

    private bool priceSetted;
    /// <summary>
    /// Fixed package that the left button buys once the like reward has been used.
    /// </summary>
    string packageLeft = "com.hg.spsfootball.coinpackage02";

    /// <summary>
    /// Re-syncs the free and standard left-button children each time the object is enabled; nothing
    /// changes unless both are assigned.
    /// </summary>
    private void OnEnable()
    {
        facebookUsed = GameController.instance.GetLikedUsStatus;
        if (!facebookUsed) { 
            if (LeftB_standard != null && LeftB_free != null)
            {
                LeftB_standard.SetActive(false);
                LeftB_free.SetActive(true);
                
            }
        }
        else
        {
            if (LeftB_standard != null && LeftB_free != null)
            {
                LeftB_free.SetActive(false);
                LeftB_standard.SetActive(true);
                
            }
        }
    }

    protected override void OnButtonStart()
    {
        // A bare id with no dot gets the package namespace prefix; an id that already contains a
        // dot is kept as is.
        if (!packageId.Contains("."))
        {
            packageId = "com.hg.spsfootball." + packageId;
        }

        Debug.Log("currentLocale: " + TBLocalization.currentLocale);
        if (textPreis != null)
        {
            // For these five language codes the locale adjustment on the price text is turned off;
            // getPackagePrice turns it back on when it falls back to the localized text.
            if (TBLocalization.currentLocale.LanguageCode == "th" ||
                TBLocalization.currentLocale.LanguageCode == "ja" ||
                TBLocalization.currentLocale.LanguageCode == "ru" ||
                TBLocalization.currentLocale.LanguageCode == "tr" ||
                TBLocalization.currentLocale.LanguageCode == "zh")
            {
                textPreis.GetComponent<TBLocaleAdjust>().enabled = false;
            }
        }
        facebookUsed = GameController.instance.GetLikedUsStatus;
        if (transform.name == "ButtonRight")
        {
            getPackagePrice(packageId);

        }
        else if (transform.name == "ButtonLeft")
        {
            if (!facebookUsed)
            {
                LeftB_free.SetActive(true);
                LeftB_free.transform.FindChild("img").transform.GetComponent<SpriteRenderer>().sprite = SpriteLoader.GetSprite("shop_elements_1", "coinpack_6");
                facebookText = transform.FindChild("free/TextPreis").GetComponent<CCText>();
                string currentLanguage = TBLocalization.currentLocale.LanguageCode;

                // Russian uses a shorter like-text key, and every other language uses the default
                // key.
                switch (currentLanguage)
                {
                    case "ru":
                        facebookText.Text = TBLocalization.Instance.Get("T_FACEBOOK_LIKE_SHORT", facebookText);
                        break;
                    default:
                        facebookText.Text = TBLocalization.Instance.Get("T_LIKE_US", facebookText);
                        break;
                }
            }
            else
            {
                LeftB_standard.SetActive(true);
                getPackagePrice(packageLeft);
            }
        }
        base.OnButtonStart();
    }

    protected override void OnButtonUp()
    {
        // Same normalization as in OnButtonStart, repeated so the purchase request carries a full
        // id.
        if (!packageId.Contains("."))
        {
            packageId = "com.hg.spsfootball." + packageId;
        }
        if (transform.name == "ButtonRight")
        {
            SpinnerDisplayLoading.SetSpinnerEnabled(true);
            Debug.Log("Paket: " + packageId);
            galrerel.BillingManager.Instance.RequestPurchase(packageId, "MyBillingModule");
        }
        else if (transform.name == "ButtonLeft")
        {
            if (facebookUsed)
            {
                SpinnerDisplayLoading.SetSpinnerEnabled(true);
                Debug.Log("Paket: " + packageLeft);

                galrerel.BillingManager.Instance.RequestPurchase(packageLeft, "MyBillingModule");
            }
            else {

                // The first left press grants the like reward instead of buying: it records the
                // like, swaps to the standard child with its price and resets the extra time
                // counter.
                facebookUsed = true;
                LeftB_free.SetActive(false);
                LeftB_standard.SetActive(true);
                getPackagePrice(packageLeft);
                GameController.FacebookLikedUs();
                ExtraTimeController.ResetCounter();
            }

        }
        // Set after every release, whichever branch ran.
        Selected = true;
    }

    /// <summary>
    /// Looks the id up in the billing module's available items. A missing item or an empty price
    /// leaves the "!get it!" marker, which is then replaced by the localized get-it text.
    /// </summary>
    void getPackagePrice(string _packageName)
    {
        packageCostText = textPreis.GetComponent<CCText>();

		galrerel.BillingManager.PurchaseItem item = null;
        // TryGetValue leaves item null when the id is absent.
        galrerel.BillingManager.Instance.GetAvailableItems("MyBillingModule").TryGetValue(_packageName, out item);

        var costText = "!get it!";

        if (item != null && !string.IsNullOrEmpty(item.getItemPrice()))
        {
            costText = item.getItemPrice();
        }

        packageCostText.Text = costText;

        if (packageCostText.Text == "!get it!")
        {
            if (textPreis != null)
            {
                if (TBLocalization.currentLocale.LanguageCode == "th" ||
                    TBLocalization.currentLocale.LanguageCode == "ja" ||
                    TBLocalization.currentLocale.LanguageCode == "ru" ||
                    TBLocalization.currentLocale.LanguageCode == "tr" ||
                    TBLocalization.currentLocale.LanguageCode == "zh")
                {
                    textPreis.GetComponent<TBLocaleAdjust>().enabled = true;
                }
            }
            packageCostText.Text = TBLocalization.Instance.Get("T_INAPP_GET_IT", packageCostText);
        }
    }
}
