using UnityEngine;

/*
 * The extra time offer on the ExtraTimePanel, shown when the game time ran out.
 * "Get it" buys some more seconds for coins and the game goes on.
 * When the offer counter runs out before that, the level is lost.
 */
public class ExtraTimeController : MonoBehaviour
{
    public static bool userHasNotBoughtExtratime = false;

    // seconds the offer is open; it waits while a popup (coin shop, not enough money) is open
    private static float offerTimer = 0f;

    [SerializeField]
    private int extraTimePrice = 100;
    [SerializeField]
    private int extraTimeSeconds = 15;
    [SerializeField]
    private float offerTime = 10f;

    /// <summary>
    /// Starts the offer counter again, e.g. after coins were bought, so the player has the full time to take the offer.
    /// </summary>
    public static void ResetCounter()
    {
        offerTimer = 0f;
    }

    void OnEnable()
    {
        userHasNotBoughtExtratime = false;
        ResetCounter();
    }

    void Update()
    {
        if (IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.EXTRATIME)
        {
            return;
        }

        if (MenuControllerParent.currentPopupOpened != MenuControllerParent.MenuPopup.NONE)
        {
            return;
        }

        // the game time is stopped while the offer is shown
        offerTimer += Time.unscaledDeltaTime;

        if (offerTimer >= offerTime)
        {
            DeclineExtraTime();
        }
    }

    public void BuyExtraTime()
    {
        if (IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.EXTRATIME)
        {
            return;
        }

        if (GameController.instance.PlayerCoins < extraTimePrice)
        {
            MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.NOTENOUGHMONEY);
            return;
        }

        GameController.instance.PlayerCoins -= extraTimePrice;
        GameController.instance.SavePlayerCoins();

        LevelInformation.instance.SetGameTime(extraTimeSeconds);
        LevelInformation.instance.SetExtraTimeCreated(false);

        IngameMenuController.instance.CloseExtraTime();
        IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.NONE);

        SoccerUtilities.ResumeTime();
    }

    private void DeclineExtraTime()
    {
        userHasNotBoughtExtratime = true;

        IngameMenuController.instance.CloseExtraTime();
        IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.LOST);

        LevelController.SetState(LevelState.GAMEOVER);
    }
}
