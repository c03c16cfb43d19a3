/*
 * Drives the loading scene: it frees memory, may show an interstitial ad, then loads the scene
 * GameController names next. When an ad applies, it subscribes to arrival and failure events and
 * schedules a 5 s timeout, and whichever fires first decides the path. After an ad shows, its end
 * event or a 3 s failsafe leads to LoadLevelAfterInterstitial. Loading waits until the app has
 * focus.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	private const float INTERSTITIAL_TIMEOUT = 5f;
	private const float INTERSTITIAL_FAILSAFE_TIMEOUT = 3f;

	private AsyncOperation Async;
	private AsyncOperation AsyncUnload;
	/// <summary>
	/// Set by any interstitial callback so that InterstitialTimeoutCheck then does nothing.
	/// </summary>
	private bool interstitialCallbackFired = false;
	bool applicationHasFocus = true;

	private void Awake()
	{
		CleanupAllMeshs ();
	}

	void OnApplicationFocus(bool focusStatus)
	{
		applicationHasFocus = focusStatus;
	}
	
	void Start () {

		Fade.FadeIn (0.2f);

		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		// The ad is skipped when ads are removed, the platform has no interstitials, or it is not
		// yet time for one.
		if(GameController.adsAway || !InterstitialController.useInterstitialsOnThisPlatform || !InterstitialController.timeToShowInterstitial)
		{
			StartLoadingLevel();
		}
		else
		{
			Debug.Log("DEBUG_INTER: RequestInterstitial for Loading Screen");
			InterstitialController.OnInterstitialArrived += OnInterstitialArrived;
			InterstitialController.OnInterstitialFailedToLoad += OnInterstitialFailedToLoad;
			InterstitialController.RequestInterstitial();
			Invoke("InterstitialTimeoutCheck",INTERSTITIAL_TIMEOUT);
		}

	}

	void CleanupAllMeshs() {
		try {
			var meshes = Resources.FindObjectsOfTypeAll<Mesh> ();
			for (int i = 0; i < meshes.Length; i++) {
				if(meshes[i].GetInstanceID() < 0) {
					Object.Destroy(meshes[i]);
				}
			}
		}
		catch {
			Debug.LogError("[LS] Cleaning meshs failed.");
		}
	}
	
	private void OnInterstitialArrived()
	{
		interstitialCallbackFired = true;
		// Unsubscribing here keeps a later failure event from also starting a load.
		UnregisterInterstitialEvents();
		GameController.SetAdsVisible(false,false);
		InterstitialController.OnInterstitialsOver += LoadLevelAfterInterstitial;
		InterstitialController.ShowInterstitial();
		Invoke("InterstitialFailsafe",INTERSTITIAL_FAILSAFE_TIMEOUT);
	}

	private void InterstitialFailsafe()
	{
		// If no ad is present after 3 s, it loads anyway; otherwise it waits for
		// OnInterstitialsOver.
		if(!InterstitialController.isInterstitialPresent)
		{
			LoadLevelAfterInterstitial();
		}

	}
	
	private void OnInterstitialFailedToLoad()
	{
		interstitialCallbackFired = true;
		UnregisterInterstitialEvents ();
		StartLoadingLevel ();
	}
	
	private void LoadLevelAfterInterstitial()
	{
		interstitialCallbackFired = true;
		// Removing the handler and cancelling the failsafe keeps the end event and the failsafe
		// from both loading.
		InterstitialController.OnInterstitialsOver -= LoadLevelAfterInterstitial;
		CancelInvoke("InterstitialFailsafe");
		// The banner is requested again only if ads are not removed and it is not already visible.
		if(!GameController.adsAway && !miberen.AbstractManager<galrerel.AdManager, miberen.AdConnector, galrerel.AdManager.Delegate>.Instance.GetAdVisibility(null))
		{
			miberen.AbstractManager<galrerel.AdManager, miberen.AdConnector, galrerel.AdManager.Delegate>.Instance.RequestAd(null);
			GameController.SetAdsVisible(true,false);
		}
		StartLoadingLevel();
	}
	
	private void UnregisterInterstitialEvents()
	{
		InterstitialController.OnInterstitialFailedToLoad -= OnInterstitialFailedToLoad;
		InterstitialController.OnInterstitialArrived -= OnInterstitialArrived;
	}

	private void StartLoadingLevel()
	{
		StartCoroutine (LoadLevel (GameController.instance.GetNextScene()));
		SpriteLoader.Flush();
	}
	
	private void InterstitialTimeoutCheck()
	{
		if(!interstitialCallbackFired)
		{
			UnregisterInterstitialEvents();
			StartLoadingLevel();
		}
	}
	
	private IEnumerator LoadLevel(string level)
	{
		// The load does not begin while the app lacks focus.
		while(!applicationHasFocus)
		{
			yield return null;
		}
		
		// Unloading unused assets is awaited before the new scene starts loading.
		AsyncUnload = Resources.UnloadUnusedAssets();
		yield return AsyncUnload;
		Async = Application.LoadLevelAsync( level );
		yield return Async;
	}
}
