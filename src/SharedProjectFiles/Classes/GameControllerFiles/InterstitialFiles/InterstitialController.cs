/*
 * Wraps the generic ad manager instance for two ad modules: a default interstitial that picks
 * among three weighted backends, and a rewarded video module. Awake registers the default module
 * with equal weights. Init claims the static instance, creates two backend modules unless ads were
 * removed, registers this object as the manager's delegate and initializes the manager. Callers
 * then request, check readiness and show ads. The default ad is also gated by a level counter and
 * a loading-screen flag. The manager answers through the Delegate methods, which raise the static
 * events, track whether an ad is on screen, grant time rewards and unmute audio.
 */
using UnityEngine;

public class InterstitialController : MonoBehaviour, galrerel.InterstitialManager.Delegate
{
	public delegate void InterstitialEvent();
	public delegate void RewardedInterstitialRecievedEvent(int reward);

	/// <summary>
	/// The delegate callbacks raise these events directly, so each one needs at least one
	/// subscriber before its matching callback arrives.
	/// </summary>
	public static event InterstitialEvent OnInterstitialsOver;
	public static event InterstitialEvent OnInterstitialArrived;
	public static event InterstitialEvent OnInterstitialFailedToLoad;
	
	public static event InterstitialEvent OnVideoInterstitialLeftApplication;
	public static event RewardedInterstitialRecievedEvent OnVideoInterstitialReady;
	
	/// <summary>
	/// Incoming module identifiers are compared with these two constants to route each callback to
	/// the right event.
	/// </summary>
	private const string MODULEID_DEFAULT_INTERSTITIAL = "DefaultInterstitial";
	private const string MODULEID_REWARDED_VIDEO_INTERSTITIAL = "AdColonyRewardedModule";
	public static InterstitialController instance;

	/// <summary>
	/// Gets a value indicating whether an interstitial is currently being presented.
	/// </summary>
	/// <value><c>true</c> if an interstitial is present; otherwise, <c>false</c>.</value>
	private bool mIsInterstitialPresent = false;
	/// <summary>
	/// This reads through the static instance, so it works only after Init has set that instance.
	/// </summary>
	public static bool isInterstitialPresent
	{
		get { return instance.mIsInterstitialPresent; }
	}

	/// <summary>
	/// Both values start at 2, so the level gate in timeToShowInterstitial is already met on the
	/// first check. ShowInterstitial sets the counter back to 0.
	/// </summary>
	public static int showAfterLevelValue = 2;
	public static int levelsPlayedSinceLastInterstitial = 2;
	
	public static bool interstitialCanBeShownInNextLoadingScreen = false;
	public static bool useInterstitialsOnThisPlatform = false;
	public static bool useVideoInterstitialsOnThisPlatform = false;
	
	/// <summary>
	/// normalInterstitials is true only once Init has claimed the static instance; it checks
	/// nothing on the manager.
	/// </summary>
	private struct isInited
	{
		public static bool normalInterstitials
		{
			get { return InterstitialController.instance != null; }
		}
	}
	
	/// <summary>
	/// Creates the default module with the "metaconfig" type on all platforms. It lists three
	/// backends as backend.0 to backend.2 and gives each a weight of "1", so they start equally
	/// weighted. SetDownloadedInterstitialValues can overwrite these weights later.
	/// </summary>
	public void InitDefaults ()
	{
		miberen.AbstractManager
			<galrerel.InterstitialManager, 
			 miberen.InterstitialConnector, 
			 galrerel.InterstitialManager.Delegate>.Instance.CreateModule(MODULEID_DEFAULT_INTERSTITIAL, "metaconfig", galrerel.Platform.ALL);
		
		miberen.AbstractManager
			<galrerel.InterstitialManager, 
			 miberen.InterstitialConnector, 
			 galrerel.InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "backend.0", "Admob");
		miberen.AbstractManager
			<galrerel.InterstitialManager, 
			 miberen.InterstitialConnector, 
			 galrerel.InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "backend.1", "ChartBoost");
		miberen.AbstractManager
			<galrerel.InterstitialManager, 
			 miberen.InterstitialConnector, 
			 galrerel.InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "backend.2", "AdColonyNormalModule");

		miberen.AbstractManager
			<galrerel.InterstitialManager, 
			 miberen.InterstitialConnector, 
			 galrerel.InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "Admob.weight", "1");
		miberen.AbstractManager
			<galrerel.InterstitialManager, 
			 miberen.InterstitialConnector, 
			 galrerel.InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "ChartBoost.weight", "1");
		miberen.AbstractManager
			<galrerel.InterstitialManager, 
			 miberen.InterstitialConnector, 
			 galrerel.InterstitialManager.Delegate>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, "AdColonyNormalModule.weight", "1");
	}
	
	/// <summary>
	/// Clears the static instance so that a later Init call can claim it again.
	/// </summary>
	private void Destroy()
	{
		instance = null;
	}
	
	/// <summary>
	/// Runs before Init, so the default module already exists by the time the backends are set up.
	/// </summary>
	void Awake ()
	{
		useInterstitialsOnThisPlatform = true;
		InitDefaults();
		useVideoInterstitialsOnThisPlatform = true;
	}
	
	/// <summary>
	/// Only the first caller becomes the instance; any later call returns at once, so backend setup
	/// runs once while that instance is held.
	/// </summary>
	public void Init ()
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			return;
		}

		// When ads were removed, the default module's backend modules are not created, but the
		// rewarded setup and the manager's initialization still run.
		if (!GameController.adsAway)
		{
			SetBackendDataInterstitialNormal();
		}

		SetBackendDataInterstitialRewarded();
		SetupBackend();
	}
	
	/// <summary>
	/// Creates the two backend modules named in the default module's backend list and turns off
	/// their debug logging.
	/// </summary>
	public static void SetBackendDataInterstitialNormal ()
	{
		miberen.AbstractManager<
			galrerel.InterstitialManager, 
			miberen.InterstitialConnector, 
			galrerel.InterstitialManager.Delegate
			>.Instance.CreateModule("Admob", "admob", galrerel.Platform.ALL);
		
		miberen.AbstractManager<
			galrerel.InterstitialManager, 
			miberen.InterstitialConnector, 
			galrerel.InterstitialManager.Delegate
			>.Instance.CreateModule("ChartBoost", "chartboost", galrerel.Platform.ALL);
		
		miberen.AbstractManager<
			galrerel.InterstitialManager, 
			miberen.InterstitialConnector, 
			galrerel.InterstitialManager.Delegate
			>.Instance.SetBackendData("Admob", "admob.debug.logs", "false");
		
		miberen.AbstractManager<
			galrerel.InterstitialManager, 
			miberen.InterstitialConnector, 
			galrerel.InterstitialManager.Delegate
			>.Instance.SetBackendData("ChartBoost", "chartboost.debug.logs", "false");
	}
	
	public static void SetBackendDataInterstitialRewarded ()
	{
	}
	
	/// <summary>
	/// Registers the static instance as the manager's delegate and then initializes the manager;
	/// the instance must already be set, which Init makes sure of.
	/// </summary>
	public static void SetupBackend ()
	{
		miberen.AbstractManager<
			galrerel.InterstitialManager, 
			miberen.InterstitialConnector, 
			galrerel.InterstitialManager.Delegate
			>.Instance.AddDelegate(instance, null);
		
		miberen.AbstractManager<
			galrerel.InterstitialManager, 
			miberen.InterstitialConnector, 
			galrerel.InterstitialManager.Delegate
			>.Instance.Init();
	}
	
	/// <summary>
	/// Each key is a backend name and each value its weight: a pair ("B", 3) sets "B.weight" to "3"
	/// on the default module. After all weights are written, initialization is passed on to
	/// GameController.
	/// </summary>
	public static void SetDownloadedInterstitialValues (System.Collections.Generic.Dictionary<string, int> backendWeights)
	{
		foreach(System.Collections.Generic.KeyValuePair<string, int> pair in backendWeights)
		{
			miberen.AbstractManager<
				galrerel.InterstitialManager, 
				miberen.InterstitialConnector, 
				galrerel.InterstitialManager.Delegate
				>.Instance.SetBackendData(MODULEID_DEFAULT_INTERSTITIAL, pair.Key + ".weight", pair.Value.ToString());
			Debug.Log("Setting Offerwall Info: " + pair.Key + ", " + pair.Value);
		}
		
		GameController.InitInterstitialController();
	}
	
	/// <summary>
	/// All four conditions must hold. With showAfterLevelValue at 2, a counter of 1 gives false. A
	/// counter of 2 gives true, provided ads were not removed and the loading-screen flag is set. A
	/// showAfterLevelValue of 0 or less always gives false.
	/// </summary>
	public static bool timeToShowInterstitial
	{
		get
		{
			return !GameController.adsAway &&
				showAfterLevelValue > 0 && 
					levelsPlayedSinceLastInterstitial >= showAfterLevelValue &&
					interstitialCanBeShownInNextLoadingScreen;
		}
	}
	
	/// <summary>
	/// Adds a fifth condition to the timing gate: the manager must report a loaded ad in the
	/// default module.
	/// </summary>
	public static bool readyToShowInterstitial
	{
		get
		{
			bool init = miberen.AbstractManager<
				galrerel.InterstitialManager, 
				miberen.InterstitialConnector, 
				galrerel.InterstitialManager.Delegate
				>.Instance.IsInterstitialReady(MODULEID_DEFAULT_INTERSTITIAL);
			return init && timeToShowInterstitial;
		}
	}
	
	/// <summary>
	/// If Init has not run yet, asks GameController to initialize first, then requests the ad
	/// either way.
	/// </summary>
	public static void RequestInterstitial ()
	{
		if (!InterstitialController.isInited.normalInterstitials)
		{
			Debug.Log("DEBUG_INTER: Not initialised on Request, Normal Interstitial");
			GameController.InitInterstitialController();
		}
		
		Debug.Log("DEBUG_INTER: RequestInterstitial for Loading Screen");
		miberen.AbstractManager<
			galrerel.InterstitialManager, 
			miberen.InterstitialConnector, 
			galrerel.InterstitialManager.Delegate
			>.Instance.RequestInterstitial(MODULEID_DEFAULT_INTERSTITIAL);
	}
	
	/// <summary>
	/// The counter is reset only when an ad is actually shown; a failed readiness check leaves it
	/// unchanged.
	/// </summary>
	public static void ShowInterstitial ()
	{
		if (readyToShowInterstitial)
		{
			levelsPlayedSinceLastInterstitial = 0;
		
			miberen.AbstractManager<
				galrerel.InterstitialManager, 
				miberen.InterstitialConnector, 
				galrerel.InterstitialManager.Delegate
				>.Instance.ShowInterstitial(MODULEID_DEFAULT_INTERSTITIAL);
		}
	}
	
	public static void RequestRewardedInterstitial ()
	{
		if (!InterstitialController.isInited.normalInterstitials)
		{
			Debug.Log("DEBUG_INTER: Not initialised on Request, Rewarded Interstitial");
			GameController.InitInterstitialController();
		}
		
		Debug.Log("DEBUG_INTER Requesting Rewarded Interstitial");
		miberen.AbstractManager<
			galrerel.InterstitialManager, 
			miberen.InterstitialConnector, 
			galrerel.InterstitialManager.Delegate
			>.Instance.RequestInterstitial(MODULEID_REWARDED_VIDEO_INTERSTITIAL);
	}
	/// <summary>
	/// Unlike the default ad, this has no timing gate. It mutes all audio before showing, and
	/// OnInterstitialDismissed unmutes it again.
	/// </summary>
	public static void ShowRewardedInterstitial ()
	{
		if (readyToShowRewardedInterstitial)
		{
			Audio.MuteAll(true);
		
			Debug.Log("DEBUG_INTER Show Rewarded Interstitial");
			miberen.AbstractManager<
				galrerel.InterstitialManager, 
				miberen.InterstitialConnector, 
				galrerel.InterstitialManager.Delegate
				>.Instance.ShowInterstitial(MODULEID_REWARDED_VIDEO_INTERSTITIAL);
		}
	}
	
	public static bool readyToShowRewardedInterstitial
	{
		get
		{
			return miberen.AbstractManager<
				galrerel.InterstitialManager, 
				miberen.InterstitialConnector, 
				galrerel.InterstitialManager.Delegate
				>.Instance.IsInterstitialReady(MODULEID_REWARDED_VIDEO_INTERSTITIAL);
		}
	}

	private void Update ()
	{
	}
	
	#region galrerel.InterstitialManager.Delegate
	/// <summary>
	/// A default-module ad raises OnInterstitialArrived. A rewarded-module ad raises
	/// OnVideoInterstitialReady with a fixed 20, because this callback carries no reward value. Any
	/// other identifier is only logged.
	/// </summary>
	public void OnInterstitialReceived (string moduleIdentifier)
	{
		Debug.Log("DEBUG_INTER OnInterstitialReceived, ModuleID: " + moduleIdentifier);
		if (moduleIdentifier == MODULEID_DEFAULT_INTERSTITIAL)
		{
			OnInterstitialArrived();
		}
		else if (moduleIdentifier == MODULEID_REWARDED_VIDEO_INTERSTITIAL)
		{
			OnVideoInterstitialReady(20);
		}
	}
	
	/// <summary>
	/// Passes on the reward that the manager reports, but only for the rewarded module.
	/// </summary>
	public void OnRewardedInterstitialReceived (string moduleIdentifier, int reward)
	{
		Debug.Log("DEBUG_INTER OnRewardedInterstitialReceived, ModuleID: " + moduleIdentifier);
		Debug.Log("Reward: " + reward);
		if (moduleIdentifier == MODULEID_REWARDED_VIDEO_INTERSTITIAL)
		{
			OnVideoInterstitialReady(reward);
		}
	}
	
	/// <summary>
	/// Grants the reward as time through GameController for whatever module reports it.
	/// </summary>
	public void OnRewardedInterstitialFinished (string moduleIdentifier, int reward)
	{
		Debug.Log("DEBUG_INTER OnRewardedInterstitialFinished, ModuleID: " + moduleIdentifier);
		Debug.Log("Reward: " + reward);
		
		GameController.AddTimeReward( reward );
	}
	
	/// <summary>
	/// Only default-module failures raise OnInterstitialFailedToLoad; failures from other modules
	/// are only logged.
	/// </summary>
	public void OnFailedToReceiveInterstitial (string            moduleIdentifier,
	                                           galrerel.InterstitialManager.Error errorCode)
	{
		Debug.Log("DEBUG_INTER Failed to recieve Interstitial, ModuleID: " + moduleIdentifier);
		Debug.Log("Interstitial Error code: " + errorCode);
		if (moduleIdentifier == MODULEID_DEFAULT_INTERSTITIAL)
		{
			OnInterstitialFailedToLoad();
		}
	}
	
	public void OnPresentInterstitial (string moduleIdentifier)
	{
		Debug.Log("DEBUG_INTER Interstitial Present, ModuleID: " + moduleIdentifier);
		// Set here and cleared in OnInterstitialDismissed; this pair is what isInterstitialPresent
		// reports.
		mIsInterstitialPresent = true;
	}
	
	/// <summary>
	/// Clears the presence flag and unmutes audio for any module, but raises OnInterstitialsOver
	/// only for the default module.
	/// </summary>
	public void OnInterstitialDismissed (string moduleIdentifier)
	{
		mIsInterstitialPresent = false;
		Debug.Log("DEBUG_INTER Interstitial Dismissed, ModuleID: " + moduleIdentifier);
		if (moduleIdentifier == MODULEID_DEFAULT_INTERSTITIAL)
		{
			OnInterstitialsOver();
		}
		
		Audio.CheckAndUnmuteAudio();
	}
	
	public void OnLeaveApplication (string moduleIdentifier)
	{
		Debug.Log("DEBUG_INTER Interstitial Leave Application, ModuleID: " + moduleIdentifier);
	}
	#endregion
}
