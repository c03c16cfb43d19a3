/*
 * Checks the service managers through boots of the game, some of them given a content URL, and
 * through watcher classes. The watchers replace a backend's module template and record each
 * request in a static list. Run sends GameHost commands and fails on the first one rejected.
 * WaitFor polls a condition on game time. Where a [Fact] shares one data directory across runs,
 * the later run checks what the earlier one saved, so the order of the runs matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using galrerel;
using miberen;
using UnityEngine;
using Xunit;

// A4-A8: downloadable content, analytics events, dialogs, the banner, more games and the expansion-file check.
// Where a Dummy backend answers nothing, a watching Dummy takes its place through the plug-in registry's module
// templates (swapped right after the boot scene registered them, before the main menu starts the managers).
public class ServicesTests
{
	/// <summary>
	/// Rereads the save file from disk on each call and throws if the setting element is missing.
	/// </summary>
	static string Setting(string dir, string name)
	{
		return XElement.Load(Path.Combine(dir, "saveData.xml")).Element("settingsSaveData").Element(name).Value;
	}

	/// <summary>
	/// The rejected command is used as the failure message, which points at the step that failed.
	/// </summary>
	static void Run(params string[] lines)
	{
		foreach (string line in lines) Assert.True(GameHost.Execute(line), line);
	}

	/// <summary>
	/// Checks every 0.1 s of game time, 300 times at most, which is about 30 s. The last check is
	/// asserted, so a timeout fails instead of passing silently.
	/// </summary>
	static void WaitFor(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++) GameHost.Wait(0.1f);
		Assert.True(done());
	}

	/// <summary>
	/// Overwrites or adds the template under moduleType, so the manager builds modules of that type
	/// with factory when it next creates them.
	/// </summary>
	static void Watch(Type manager, string moduleType, ModuleDescriptor.factoryFunc factory)
	{
		PluginRegistry.GetModuleTemplates(manager)[moduleType] = new ModuleDescriptor(moduleType, factory);
	}

	class AnalyticsWatch : AnalyticsBackendDummy
	{
		/// <summary>
		/// Static, so it collects the events of every AnalyticsWatch the manager creates.
		/// </summary>
		public static readonly List<string> Events = new List<string>();
		public AnalyticsWatch(string id) : base(id) { }
		/// <summary>
		/// Records identifier, category, action and label joined by spaces, for example
		/// "MyAnalytics LEVEL_STARTED COMBINED CHAPTER_1_LEVEL_1". It does not call the base
		/// method.
		/// </summary>
		public override void LogEventWithParameters(string category, string action, string label) { Events.Add(ModuleIdentifier + " " + category + " " + action + " " + label); }
	}

	class DialogWatch : DialogBackendDummy
	{
		public static readonly List<string> Requests = new List<string>();
		public DialogWatch(string id) : base(id) { }
		/// <summary>
		/// Records the dialog's title from its backend data. The key prefix depends on the
		/// identifier: "rateme.title" for MyRateMe and "info.title" otherwise. The request is then
		/// handed to the Dummy behaviour.
		/// </summary>
		public override bool RequestDialog(DialogManager.RequestType requestType)
		{
			var texts = DialogManager.Instance.GetBackendData(ModuleIdentifier);
			string prefix = ModuleIdentifier == "MyRateMe" ? "rateme" : "info";
			Requests.Add(ModuleIdentifier + " " + requestType + " " + texts[prefix + ".title"]);
			return base.RequestDialog(requestType);
		}
	}

	// an interstitial network: Admob has none to give, ChartBoost has one and shows it
	class InterstitialWatch : InterstitialConnector
	{
		/// <summary>
		/// The module identifiers in the order the requests arrived, which
		/// InterstitialFromTheNextNetwork compares against a fixed order.
		/// </summary>
		public static readonly List<string> Requests = new List<string>();
		public InterstitialWatch(string id, string type) : base(id, type, string.Empty) { }
		public override bool Create() { return true; }
		public override void Init() { }
		public override void Dispose() { }
		/// <summary>
		/// Readiness depends only on the module type, so one of the two watched types always
		/// reports an interstitial ready and the other never does.
		/// </summary>
		public override bool IsInterstitialReady() { return ModuleType == "chartboost"; }
		public override void ShowInterstitial() { Answer(CallbackMethods.CALLBACK_PRESENT_INTERSTITIAL); }
		public override void RequestInterstitial()
		{
			Requests.Add(ModuleIdentifier);
			// The same type split decides the answer: one type reports failure and the other
			// reports an interstitial received.
			Answer(ModuleType == "admob" ? CallbackMethods.CALLBACK_FAILED_INTERSTITIAL : CallbackMethods.CALLBACK_DEFAULT_INTERSTITIAL_RECEIVED);
		}
		/// <summary>
		/// Sends the answer to InterstitialManager as a native message carrying this module's
		/// identifier, the same path native backends use.
		/// </summary>
		public void Answer(CallbackMethods method) { NativeMessageHandler.CreateMessage(InterstitialManager.Instance, (int)method, ModuleIdentifier, "1"); }
	}

	// ---- A4 ----

	const string Content = "<downloadable_content><interstitialInformation><show_after_level_value>3</show_after_level_value>"
		+ "<Admob>2</Admob><ChartBoost>1</ChartBoost><AdColonyNormalModule>0</AdColonyNormalModule></interstitialInformation>"
		+ "<offerwallInformation><Sponsorpay>3</Sponsorpay><SuperSonic>0</SuperSonic></offerwallInformation></downloadable_content>";

	[Fact]
	public void A4_ContentXmlSetsInterstitialAndOfferwall_BadOrMissingKeepsDefaults()
	{
		string dir = Fresh.DataDir();
		// content.xml is well formed; bad.xml stops after an opening tag; missing.xml is never
		// written. Each bad case must log its own text.
		File.WriteAllText(Path.Combine(dir, "content.xml"), Content);
		File.WriteAllText(Path.Combine(dir, "bad.xml"), "<downloadable_content><interstitialInformation>");
		Fresh.Run(typeof(ServicesTests), nameof(ContentGood), dir);
		Fresh.Run(typeof(ServicesTests), nameof(ContentBad), dir, "bad.xml", "XmlException");
		Fresh.Run(typeof(ServicesTests), nameof(ContentBad), dir, "missing.xml", "There was an error downloading the contentXml");
	}

	public static void ContentGood(string dir)
	{
		// The second argument gives the address of the content file as a file URI.
		GameHost.Boot(dir, new Uri(Path.Combine(dir, "content.xml")).AbsoluteUri);
		// Both controllers are created only after the content has been read, and ContentBad shows
		// that they stay null when it fails.
		WaitFor(() => InterstitialController.instance != null && VirtualCurrencyController.instance != null);
		Assert.Equal(3, InterstitialController.showAfterLevelValue);
		var interstitial = InterstitialManager.Instance.GetBackendData("DefaultInterstitial");
		// Weights are kept as strings under "<network>.weight", taken straight from the elements
		// of the content file.
		Assert.Equal("2", interstitial["Admob.weight"]);
		Assert.Equal("0", interstitial["AdColonyNormalModule.weight"]);
		var offerwall = VirtualCurrencyManager.Instance.GetBackendData("DefaultVirtualCurrency");
		Assert.Equal("3", offerwall["Sponsorpay.weight"]);
		Assert.Equal("0", offerwall["SuperSonic.weight"]);
	}

	public static void ContentBad(string dir, string file, string logged)
	{
		// The log is taken before the boot so that messages logged during the boot are included.
		List<string> log = Fresh.Log();
		GameHost.Boot(dir, new Uri(Path.Combine(dir, file)).AbsoluteUri);
		// After the expected message, one more second passes so that a late creation of either
		// controller would still show.
		WaitFor(() => log.Exists(line => line.Contains(logged)));
		GameHost.Wait(1f);
		// The default of 2 remains, instead of the 3 that good content sets.
		Assert.Equal(2, InterstitialController.showAfterLevelValue);
		Assert.Null(InterstitialController.instance);
		Assert.Null(VirtualCurrencyController.instance);
	}

	// ---- A5 ----

	[Fact]
	public void A5_AskedOnce_NoKeepsEventsAway_AlsoAtTheNextStart_YesSendsThemAtOnce()
	{
		string dir = Fresh.DataDir();
		// The first two runs share a directory; the Yes case starts over on a new one.
		Fresh.Run(typeof(ServicesTests), nameof(AnalyticsAnswered), dir, false);
		Assert.Equal("true", Setting(dir, "askedForAnalytics"));
		Assert.Equal("false", Setting(dir, "analyticsEnabled"));
		Fresh.Run(typeof(ServicesTests), nameof(AnalyticsNextStart), dir);
		Assert.Equal("0", Setting(dir, "analyticsConversionRate"));
		dir = Fresh.DataDir();
		Fresh.Run(typeof(ServicesTests), nameof(AnalyticsAnswered), dir, true);
		Assert.Equal("true", Setting(dir, "analyticsEnabled"));
	}

	/// <summary>
	/// Reaches level 1 from the main menu; it is only usable once the start popup has been answered
	/// or is not shown.
	/// </summary>
	static readonly string[] ToLevel1 = { "click MainMenuPanel/ButtonPlay", "wait 0.5", "click TeamSelectionPanel/ButtonPlay", "wait 1",
		"click JerseySelectionPanel/ButtonPlay", "wait 0.5", "click ChapterSelectionPanel/ButtonPlay", "wait 0.5", "click LevelSelectionPanel/Level1", "wait 1" };

	public static void AnalyticsAnswered(string dir, bool yes)
	{
		GameHost.Boot(dir);
		// Registered right after Boot and before the first wait, so the analytics module is built
		// from this template.
		Watch(typeof(AnalyticsManager), "google", (id, type) => new AnalyticsWatch(id));
		Run("wait 1");
		Assert.Equal(MenuControllerParent.MenuPopup.ANALYTICS, MenuControllerParent.currentPopupOpened);
		// Play waits for the answer
		Run("click MainMenuPanel/ButtonPlay", "wait 0.5");
		// Play is refused while the analytics popup waits, so the menu state stays MAIN.
		Assert.Equal(MenuController.MenuState.MAIN, MenuController.instance.currentMenuState);
		// Three money-maker clicks give 300 coins. RightArrow on the jersey panel then picks the
		// second jersey, which is bought on Play and produces the JERSEY BOUGHT event.
		Run(yes ? "click ButtonYes" : "click ButtonNo", "wait 1", "click DebugMoneyMaker", "click DebugMoneyMaker", "click DebugMoneyMaker",
			"click MainMenuPanel/ButtonPlay", "wait 0.5", "click TeamSelectionPanel/ButtonPlay", "wait 1", "key RightArrow", "wait 1",
			"click JerseySelectionPanel/ButtonPlay", "wait 0.5", "click ChapterSelectionPanel/ButtonPlay", "wait 0.5", "click LevelSelectionPanel/Level1", "wait 1");
		Assert.Equal("Chapter_1_Level_1", Application.loadedLevelName);
		if (yes)
		{
			Assert.Contains("MyAnalytics JERSEY BOUGHT SECOND", AnalyticsWatch.Events);
			Assert.Contains("MyAnalytics LEVEL_STARTED COMBINED CHAPTER_1_LEVEL_1", AnalyticsWatch.Events);
		}
		else
		{
			// The jersey purchase still happened on No; only its event was kept away.
			Assert.True(GameController.instance.IsOutfitUnlocked(1, 1));
			Assert.Empty(AnalyticsWatch.Events);
		}
	}

	public static void AnalyticsNextStart(string dir)
	{
		GameHost.Boot(dir);
		Watch(typeof(AnalyticsManager), "google", (id, type) => new AnalyticsWatch(id));
		Run("wait 1");
		// No No button at the next start shows that the question is not asked again.
		Assert.Null(GameObject.Find("ButtonNo"));
		Run(ToLevel1);
		Assert.Equal("Chapter_1_Level_1", Application.loadedLevelName);
		Assert.Empty(AnalyticsWatch.Events);
	}

	// ---- A6 ----

	[Fact]
	public void A6_InfoAndRateMeRequestsReachTheirModulesWithTheirTexts()
	{
		Fresh.Run(typeof(ServicesTests), nameof(Dialogs), Fresh.DataDir());
	}

	public static void Dialogs(string dir)
	{
		GameHost.Boot(dir);
		// Both dialog modules keep their own types but are built with a DialogWatch as their
		// backend, so their requests are recorded.
		Watch(typeof(DialogManager), "info", (id, type) => new InfoDialog(id, type, new DialogWatch(id)));
		Watch(typeof(DialogManager), "rateme", (id, type) => new RateMeDialog(id, type, new DialogWatch(id)));
		// Unlocks all levels, goes to level 5, and clicks the ball-shop button twice on the VS
		// popup before the level starts.
		Run("wait 1", "click ButtonYes", "wait 1", "click DebugUnlockAllLevels", "click MainMenuPanel/ButtonPlay", "wait 1",
			"click TeamSelectionPanel/ButtonPlay", "wait 1", "click JerseySelectionPanel/ButtonPlay", "wait 1",
			"click ChapterSelectionPanel/ButtonPlay", "wait 1", "click LevelSelectionPanel/Level5", "wait 6",
			"click VSPopup/BallSelection/BallShopButton0", "click VSPopup/BallSelection/BallShopButton0", "wait 1");
		// Four swipes, each pressing at (208, 180), dragging left to 88 for 0.2 s, releasing, and
		// waiting 2.4 s for the shot.
		for (int shot = 0; shot < 4; shot++) Run("down 208 180", "move 88 180", "wait 0.2", "up 88 180", "wait 2.4");
		// the goal; three cups: the final cup sound at 1.4 s on the finish panel, the request 2 s later
		Run("wait 10");
		// Three cups for chapter 1, level 5. The only request so far is one rate-me request
		// carrying its title text.
		Assert.Equal(3, GameController.instance.GetCups(1, 5));
		Assert.Equal(new[] { "MyRateMe DIALOG_REQUEST_TYPE_DEFAULT Rate this game" }, DialogWatch.Requests);
		// The Escape presses and waits lead back to the main menu from the finish panel.
		Run("key Escape", "wait 7", "key Escape", "wait 1", "key Escape", "wait 1", "key Escape", "wait 1", "key Escape", "wait 1");
		Run("click MainMenuPanel/ButtonOptions", "wait 0.5", "click ButtonInfo", "wait 0.5");
		// The info request from the options is the second record, after the rate-me one.
		Assert.Equal("MyInfoDialog DIALOG_REQUEST_TYPE_DEFAULT Info", DialogWatch.Requests[1]);
		Assert.Equal("OK", DialogManager.Instance.GetBackendData("MyInfoDialog")["info.back.button"]);
		Assert.Equal("Later", DialogManager.Instance.GetBackendData("MyRateMe")["rateme.later.button"]);
	}

	// ---- A7 ----

	[Fact]
	public void A7_BannerStartedAtStart_AdsAwayDisposesIt_AndItStaysAway_UnansweredInterstitialTimesOut()
	{
		string dir = Fresh.DataDir();
		// The first two runs share a directory, so the second sees the saved adsAway; the
		// remaining runs each start from a new one.
		Fresh.Run(typeof(ServicesTests), nameof(BannerAdsAway), dir);
		Assert.Equal("true", XElement.Load(Path.Combine(dir, "saveData.xml")).Element("settingsSaveData").Attribute("adsAway").Value);
		Fresh.Run(typeof(ServicesTests), nameof(BannerStaysAway), dir);
		Fresh.Run(typeof(ServicesTests), nameof(InterstitialTimeout), Fresh.DataDir());
		Fresh.Run(typeof(ServicesTests), nameof(InterstitialFromTheNextNetwork), Fresh.DataDir());
		Fresh.Run(typeof(ServicesTests), nameof(ResizeWhileFocused), Fresh.DataDir());
	}

	// the player tells the game it has focus; a new screen size then resizes the game (the banner comes anew, resizing again)
	public static void ResizeWhileFocused(string dir)
	{
		GameHost.Boot(dir);
		Run("wait 1");
		// OnApplicationFocus is private, so it is called through reflection with true, as the
		// engine would call it on gaining focus.
		typeof(GameController).GetMethod("OnApplicationFocus", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GameController.instance, new object[] { true });
		int resized = 0;
		// Subscribed only after the focus call, so any resize counted here follows the change in
		// screen width.
		GameController.OnResize += () => resized++;
		Screen.width = 1024;
		Run("wait 0.2");
		Assert.NotEqual(0, resized);
	}

	// the metaconfig's shuffled list is ChartBoost, Admob, Admob: its first pick, Admob, has none, so it goes round to
	// ChartBoost, whose interstitial is shown; once it is closed the level loads
	public static void InterstitialFromTheNextNetwork(string dir)
	{
		GameHost.Boot(dir);
		// Both interstitial types are replaced right after the boot, before any interstitial
		// module is created.
		Watch(typeof(InterstitialManager), "admob", (id, type) => new InterstitialWatch(id, type));
		Watch(typeof(InterstitialManager), "chartboost", (id, type) => new InterstitialWatch(id, type));
		Run("wait 1", "click ButtonYes", "wait 1");
		GameController.InitInterstitialController();
		// Fixing the backend list makes the order of picks predictable instead of shuffled.
		InterstitialManager.Instance.GetModule("DefaultInterstitial").Set("mBackendList", new List<string> { "ChartBoost", "Admob", "Admob" });
		Run(ToLevel1);
		// Restarting goes through the LoadingScreen, which asks for an interstitial: the first
		// network fails and the second is asked next.
		Run("click VSPopup/StartButtonHolder/StartButton", "wait 0.5", "key Escape", "click PauseMenuPanel/ButtonRestart", "wait 4.5");
		Assert.Equal(new[] { "Admob", "ChartBoost" }, InterstitialWatch.Requests);
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		// The level stays on the LoadingScreen while the interstitial is shown; the dismiss answer
		// below lets the load go on.
		Assert.True(InterstitialController.isInterstitialPresent);
		((InterstitialWatch)InterstitialManager.Instance.GetModule("ChartBoost")).Answer(InterstitialConnector.CallbackMethods.CALLBACK_DISMISS_INTERSTITIAL);
		Run("wait 0.5");
		Assert.Equal("Chapter_1_Level_1", Application.loadedLevelName);
	}

	// after a level was started, the next LoadingScreen asks for an interstitial; none answers, its timeout loads the level
	public static void InterstitialTimeout(string dir)
	{
		GameHost.Boot(dir);
		List<string> log = Fresh.Log();
		Run("wait 1", "click ButtonYes", "wait 1");
		Run(ToLevel1);
		Assert.Equal("Chapter_1_Level_1", Application.loadedLevelName);
		// Entering a level the first time does not ask for an interstitial; only the restart's
		// LoadingScreen does.
		Assert.DoesNotContain(log, line => line.Contains("RequestInterstitial"));
		Run("click VSPopup/StartButtonHolder/StartButton", "wait 0.5", "key Escape", "click PauseMenuPanel/ButtonRestart", "wait 4.5");
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		Assert.Contains(log, line => line.Contains("RequestInterstitial"));
		// No answer comes, so within a further second the timeout loads the level.
		Run("wait 1");
		Assert.Equal("Chapter_1_Level_1", Application.loadedLevelName);
	}

	public static void BannerAdsAway(string dir)
	{
		GameHost.Boot(dir);
		Run("wait 1", "click ButtonYes", "wait 2");
		AdManager ads = AdManager.Instance;
		// At start the ad manager has only the Dummy module, with GameController among its
		// delegates.
		Assert.Equal(new[] { "DummyModule" }, ads.GetModules());
		Assert.Contains(GameController.instance, ads.GetDelegates(null));
		Assert.Equal("true", ads.GetBackendData("MyAds01")["admob.border.enabled"]);
		Run("click DebugAdsAway", "wait 0.5");
		// Unity's overloaded == reports a destroyed object as null, so the manager this reference
		// holds was destroyed by ads-away.
		Assert.True(ads == null);
		Assert.Null(GameObject.Find("galrerel::AdManager"));
	}

	public static void BannerStaysAway(string dir)
	{
		GameHost.Boot(dir);
		// With adsAway read from the save, no AdManager object exists even 3 seconds after the
		// boot.
		Run("wait 3");
		Assert.True(GameController.adsAway);
		Assert.Null(GameObject.Find("galrerel::AdManager"));
	}

	// ---- A8 ----

	[Fact]
	public void A8_MoreGamesPlayAnswerLoadsTheNextScene_ExpansionCheckAnswersAvailable()
	{
		Fresh.Run(typeof(ServicesTests), nameof(MoreGamesAndExpansion), Fresh.DataDir());
	}

	public static void MoreGamesAndExpansion(string dir)
	{
		GameHost.Boot(dir);
		Run("wait 1", "click ButtonYes", "wait 1");
		// nothing in the game loads "MoreGames" or names the scene after it: entered directly, an empty scene after it
		EngineLoop.RegisterScene(5, "AfterMoreGames", () => { });
		Application.LoadLevel("MoreGames");
		Run("wait 0.5");
		// The Dummy's answer to the more-games request loads the scene that follows MoreGames.
		MoreGamesManager.Instance.DisplayMoreGames("MyMoreGames");
		Run("wait 0.5");
		Assert.Equal("AfterMoreGames", Application.loadedLevelName);
		// MoregamesController: Back does what the play button does
		Application.LoadLevel("MoreGames");
		Run("wait 0.5");
		Assert.Equal("MoreGames", Application.loadedLevelName);
		// Escape on the MoreGames scene leads to the same next scene.
		Run("key Escape", "wait 0.5");
		Assert.Equal("AfterMoreGames", Application.loadedLevelName);
		// the boot scene's loader with its expansion-file switch on: the Dummy answers available, scene 1 follows
		new GameObject("ExpansionLoader").AddComponent<ExpansionLoader>().Set("useExpansionFile", true);
		Run("wait 0.5");
		// The Dummy reports the expansion file as available, so the loader goes on to scene 1,
		// MainMenu.
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("dummy", ExpansionFileManager.Instance.GetModuleType("ExpansionLoader"));
	}
}
