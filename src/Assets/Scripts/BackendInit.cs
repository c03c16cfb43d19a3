/*
 * Starts the backend services: the game controller becomes the delegate of the billing, dialog and
 * more-games managers before each one is initialised, billing then asks whether in-app purchases
 * are available, and analytics and ads start only when enabled.
 */
using galrerel;

public static class BackendInit
{
    public static void Init(GameController gameController)
    {
        BillingManager.Instance.AddDelegate(gameController);
        BillingManager.Instance.Init();
        BillingManager.Instance.RequestInAppPurchaseAvailable("MyBillingModule");

        DialogManager.Instance.AddDelegate(gameController);
        DialogManager.Instance.Init();

        MoreGamesManager.Instance.AddDelegate(gameController);
        MoreGamesManager.Instance.Init();

        if (gameController.GetAnalyticsEnabled())
        {
            AnalyticsManager.Instance.Init();
        }

        if (!GameController.adsAway)
        {
            GameController.InitAd();
        }
    }
}
