/*
 * Connects the game to a virtual-currency manager under one fixed module id. Init makes the first
 * caller the instance, registers it as the manager's delegate, initializes the manager and
 * requests a currency update. OpenOfferwall mutes audio, has GameController set up the controller
 * if no instance exists, and requests offers. Backend offerwall weights are forwarded to the
 * manager before the controller is set up. Manager callbacks turn coin deltas into coin rewards,
 * and on offerwall close they hide the spinner and restore audio.
 */
using UnityEngine;
using System.Collections.Generic;
using galrerel;
using miberen;
public class VirtualCurrencyController : MonoBehaviour,VirtualCurrencyManager.Delegate
{

    #region Static Variables

    private const string moduleIdDefaultVirtualCurrency = "DefaultVirtualCurrency";
    public static VirtualCurrencyController instance;
    public static bool useVirtualCurrencyOnThisPlatform;
    public delegate void VirtualCurrencyEvent();
    public static event VirtualCurrencyEvent OnInterstitialsOver;
    public static event VirtualCurrencyEvent OnInterstitialArrived;
    public static event VirtualCurrencyEvent OnInterstitialFailedToLoad;
   

    void Awake()
     {
         useVirtualCurrencyOnThisPlatform = true;

     }


    #endregion


       

    public void Init()
    {
        // Only the first component to call Init becomes the instance and registers with the
        // manager; later calls return at once.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            return;
        }
        InitVirtualCurrencyManager();
        AbstractManager<VirtualCurrencyManager, VirtualCurrencyConnector, VirtualCurrencyManager.Delegate>.Instance.RequestCurrencyUpdate(moduleIdDefaultVirtualCurrency);
    }


    void InitVirtualCurrencyManager()
    {

        // The delegate is added before the manager's Init runs, so it is already registered during
        // initialization.
        AbstractManager<VirtualCurrencyManager, VirtualCurrencyConnector, VirtualCurrencyManager.Delegate>.Instance.AddDelegate(this, null);
        AbstractManager<VirtualCurrencyManager, VirtualCurrencyConnector, VirtualCurrencyManager.Delegate>.Instance.Init();

    }


    #region Offerwalls

    public static void OpenOfferwall()
    {
        // Audio stays muted until OnOfferwallClosed calls Audio.CheckAndUnmuteAudio.
        Audio.MuteAll(true);
        if (instance == null)
        {
            GameController.InitVirtualCurrencyController();
        }
        AbstractManager<VirtualCurrencyManager, VirtualCurrencyConnector, VirtualCurrencyManager.Delegate>.Instance.RequestOffers(moduleIdDefaultVirtualCurrency);
    }

    #endregion


    #region Variables sent by Backend


    public static int weightSponsorpay = 1;
    public static int weightSupersonic = 1;


    public static void SetDownloadedOfferwallValues(Dictionary<string, int> offerwallWeights)
    {

        foreach (KeyValuePair<string, int> setting in offerwallWeights)
        {
            // Each entry becomes a setting named after its key plus ".weight", e.g. key "x" with
            // value 3 sends "x.weight" = "3".
            AbstractManager<VirtualCurrencyManager, VirtualCurrencyConnector, VirtualCurrencyManager.Delegate>.Instance.SetBackendData(moduleIdDefaultVirtualCurrency, setting.Key + ".weight", setting.Value.ToString());
            Debug.Log("Setting Offerwall Info: " + setting.Key + ", " + setting.Value);
        }

        GameController.InitVirtualCurrencyController();
        
    }
    #endregion


    #region Implemented Delegate

    public void OnCurrencyUpdate(string moduleIdentifier, int deltaCoins)
    {

        Debug.Log("Currency Update: Gained " + deltaCoins + " Coins");
		GameController.AddCoinReward(deltaCoins);
    }

    public void OnOfferwallClosed(string moduleIdentifier)
    {
		SpinnerDisplayLoading.SetSpinnerEnabled(false);

        Debug.Log("Offerwall Closed");

        Audio.CheckAndUnmuteAudio();

    }
    #endregion
}
