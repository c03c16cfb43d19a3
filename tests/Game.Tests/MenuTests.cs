/*
 * Drives the game through GameHost, one scenario method per Fresh.Run, and checks both the live
 * game objects and the saveData.xml left in the data directory. Scenario bodies are public static
 * methods passed by nameof. Each boots the game, advances game time with waits, and clicks objects
 * by their hierarchy path. Where one [Fact] passes the same directory to several runs, each run
 * starts from the save the run before it wrote, so their order matters. The Save and Setting
 * helpers reread the file from disk on every call.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using galrerel;
using UnityEngine;
using Xunit;
using Popup = MenuControllerParent.MenuPopup;

// A1, A3, B2, B7, B8: the start, the main menu, its popups and debug buttons.
public class MenuTests
{
	/// <summary>
	/// Parses the file anew on each call, so an assertion sees what was last written to disk, not
	/// what the game holds in memory.
	/// </summary>
	static XElement Save(string dir) { return XElement.Load(Path.Combine(dir, "saveData.xml")); }
	/// <summary>
	/// If settingsSaveData or the named element is missing, Element returns null and reading Value
	/// throws.
	/// </summary>
	static string Setting(string dir, string name) { return Save(dir).Element("settingsSaveData").Element(name).Value; }
	/// <summary>
	/// The lookup throws if no object is found at the path.
	/// </summary>
	static string Text(string path) { return GameObject.Find(path).GetComponent<CCText>().Text; }
	static MenuController.MenuState State { get { return MenuController.instance.currentMenuState; } }
	static Popup Opened { get { return MenuControllerParent.currentPopupOpened; } }

	/// <summary>
	/// Fails with the path as its message when GameHost.Click reports false. It then advances game
	/// time by wait seconds so that panel transitions started by the click can finish before the
	/// caller's next assertion.
	/// </summary>
	static void Click(string path, float wait = 0.5f)
	{
		Assert.True(GameHost.Click(path), path);
		GameHost.Wait(wait);
	}

	/// <summary>
	/// A new data directory opens a yes/no popup at start. ServicesTests shows that this is the
	/// analytics question and that Play does nothing until it is answered. Answering Yes frees the
	/// main menu for the scenario.
	/// </summary>
	static void BootAnswered(string dir)
	{
		GameHost.Boot(dir);
		GameHost.Wait(1f);
		Click("ButtonYes", 1f);
	}

	[Fact]
	public void A1_FirstStartCreatesDefaults_SecondStartReadsThem()
	{
		// The three runs below share this directory, so appStartCount goes 1, 2, 3 only if each
		// start reads the save written by the run before it.
		string dir = Fresh.DataDir();
		Fresh.Run(typeof(MenuTests), nameof(FirstStart), dir);
		XElement save = Save(dir);
		// Single throws unless exactly one level entry exists; a first start unlocks just chapter
		// 1, level 1.
		var level = save.Element("levelSaveData").Elements().Single();
		Assert.Equal(new[] { "1", "1" }, new[] { level.Element("chapter").Value, level.Element("id").Value });
		Assert.Equal(28, save.Element("achievementList").Elements().Count());
		Assert.Equal(10, save.Element("chapterScoreData").Elements().Count());
		Assert.Equal("0", save.Element("playerSaveData").Element("coins").Value);
		Assert.Equal("1", Setting(dir, "appStartCount"));
		// A count of 2 shows that the second start read the existing file instead of recreating
		// the defaults.
		Fresh.Run(typeof(MenuTests), nameof(SecondStart), dir);
		Assert.Equal("2", Setting(dir, "appStartCount"));
		Fresh.Run(typeof(MenuTests), nameof(SaveFails), dir);
		Assert.Equal("3", Setting(dir, "appStartCount"));
	}

	// a save that cannot be written (a character XML does not allow) keeps the save before it and reports the failure
	public static void SaveFails(string dir)
	{
		GameHost.Boot(dir);
		GameHost.Wait(1f);
		// The counters are raised from the controller's events, so they show which outcome each
		// WriteSaveGame reported.
		int failed = 0, saved = 0;
		SaveDataController.Instance.FailureEvent += () => failed++;
		SaveDataController.Instance.SuccessEvent += () => saved++;
		// This is the in-memory container that the next WriteSaveGame serializes, so changing its
		// tutorial list changes what gets written.
		var tutorials = ((SaveDataContainer)GameController.instance.Get("currentSaveDataContainer")).tutorialData;
		tutorials.Add(new TutorialSaveData { id = "\u0001" });
		GameController.instance.WriteSaveGame();
		// The failure is counted right after the call returns, so it is reported during
		// WriteSaveGame itself.
		Assert.Equal(1, failed);
		// The file still holds this run's start count of 3, so the failed write left the earlier
		// file readable.
		Assert.Equal("3", Setting(dir, "appStartCount"));
		// With the unwritable entry removed, the next write succeeds. saved stays at 1, so the
		// failed write did not also raise SuccessEvent.
		tutorials.Clear();
		GameController.instance.WriteSaveGame();
		Assert.Equal(1, saved);
	}

	public static void FirstStart(string dir)
	{
		GameHost.Boot(dir);
		GameHost.Wait(1f);
		Assert.Equal(MenuController.MenuState.MAIN, State);
		Assert.NotNull(GameObject.Find("MainMenuPanel/ButtonPlay"));
		// the 16 x 9 background is scaled to the screen's width and height
		Vector3 background = GameObject.Find("MainMenuBackground").transform.localScale;
		// Checked to 3 decimal places; for example, a 1920 by 1080 screen gives scales of 120 and
		// 120.
		Assert.Equal(ScreenInfo.GetScreenWidth() / 16f, background.x, 3);
		Assert.Equal(ScreenInfo.GetScreenHeight() / 9f, background.y, 3);
		// IsInitialized is a non-public instance property declared on BillingManager's base type,
		// so it can only be read through reflection.
		var initialized = typeof(BillingManager).BaseType.GetProperty("IsInitialized", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.True((bool)initialized.GetValue(BillingManager.Instance));
		// GameController must be among the billing manager's delegates, or purchase answers would
		// not reach it.
		Assert.Contains(GameController.instance, BillingManager.Instance.GetDelegates(null));
	}

	public static void SecondStart(string dir)
	{
		GameHost.Boot(dir);
		GameHost.Wait(1f);
		// The in-memory count matches the 2 that A1 reads from the file after this run.
		Assert.Equal(2, GameController.instance.appStartCount);
		Assert.Equal(MenuController.MenuState.MAIN, State);
	}

	[Fact]
	public void A3_StringsFromEnFile_MissingKeyShowsKey_DebugLanguageCycles()
	{
		Fresh.Run(typeof(MenuTests), nameof(LanguageBody), Fresh.DataDir());
	}

	public static void LanguageBody(string dir)
	{
		BootAnswered(dir);
		// Play on each of the three panels leads to chapter selection; the last step waits longer
		// for its transition.
		Click("MainMenuPanel/ButtonPlay");
		Click("TeamSelectionPanel/ButtonPlay");
		Click("JerseySelectionPanel/ButtonPlay", 1f);
		Assert.Equal(MenuController.MenuState.CHAPTERSELECTION, State);
		Assert.StartsWith("Chapter ", Text("ChapterSelectionPanel/ChapterText"));
		// The lookup below is given a throwaway text component so that it can be checked whether
		// the lookup writes into it.
		CCText box = new GameObject("Box").AddComponent<CCText>();
		// A missing key comes back as the key itself and is also written into the given component.
		Assert.Equal("T_NO_SUCH_KEY", TBLocalization.Instance.Get("T_NO_SUCH_KEY", box));
		Assert.Equal("T_NO_SUCH_KEY", box.Text);

		Click("ChapterSelectionPanel/ButtonBack");
		Click("JerseySelectionPanel/ButtonBack");
		Click("TeamSelectionPanel/ButtonBack");
		// Kept so that the rebuild after the language switch can be detected as a new controller
		// instance.
		MenuController before = MenuController.instance;
		Assert.Equal("en-", Text("DebugLanguage/Text"));
		// The debug button cycles the locale from en to th and rebuilds the menu, so
		// MenuController.instance changes.
		Click("DebugLanguage", 1f);
		Assert.NotSame(before, MenuController.instance);
		Assert.Equal("th", TBLocalization.currentLocale.LanguageCode);
		Assert.Equal("th-", Text("DebugLanguage/Text"));
		// no th file: the en strings stay
		Assert.Equal("Chapter", Language.Get("T_LEVEL_PACK_TITLE_CUPS"));
	}

	[Fact]
	public void B2_OptionsTogglesPersist_InfoPopupsOpenAndClose()
	{
		string dir = Fresh.DataDir();
		Fresh.Run(typeof(MenuTests), nameof(OptionsFirst), dir);
		// Each toggle was clicked once from its default, and both are written to the save as
		// false.
		Assert.Equal("false", Setting(dir, "soundEnabled"));
		Assert.Equal("false", Setting(dir, "musicEnabled"));
		Fresh.Run(typeof(MenuTests), nameof(OptionsSecond), dir);
	}

	public static void OptionsFirst(string dir)
	{
		BootAnswered(dir);
		Click("ButtonOptions");
		Assert.Equal(Popup.OPTIONSTOUCH, Opened);
		// The opponent channel stands for the sound setting; it is unmuted before the toggle and
		// muted after it.
		Assert.False(Audio.IsMuted((int)AudioChannels.CHANNEL_OPPONENT));
		Click("ButtonToggleSound");
		Click("ButtonToggleMusic");
		Assert.True(Audio.IsMuted((int)AudioChannels.CHANNEL_OPPONENT));
		Assert.True(Audio.IsMuted((int)AudioChannels.CHANNEL_MUSIC));

		// The keyboard info popup opens on top of the options, and its close button returns to the
		// options.
		Click("ButtonKeyboard");
		Assert.Equal(Popup.KEYBOARDINFO, Opened);
		Click("KeyboardInfo(Clone)/Popup/ButtonClose");
		Assert.Equal(Popup.OPTIONSTOUCH, Opened);
		Click("ButtonKeyboard");
		// Escape closes only the topmost popup: the first press returns to the options and the
		// second closes them.
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		Assert.Equal(Popup.OPTIONSTOUCH, Opened);
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		Assert.Equal(Popup.NONE, Opened);

		// a pad is plugged in: its info shows; the gamepad options lead to the sensitivity popup
		Input.joystickNames = new[] { "Pad" };
		// The wait gives the game time to notice the changed joystick list and open the gamepad
		// info popup by itself.
		GameHost.Wait(1.5f);
		Assert.Equal(Popup.GAMEPADINFO, Opened);
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		Assert.Equal(Popup.NONE, Opened);
		// With a pad present the menu is driven by keys: one LeftArrow and then Return open the
		// gamepad options instead of the touch ones.
		GameHost.Key(KeyCode.LeftArrow);
		GameHost.Key(KeyCode.Return);
		GameHost.Wait(0.5f);
		Assert.Equal(Popup.OPTIONSGAMEPAD, Opened);
		// Three DownArrow presses move to the fourth entry, and Return opens the sensitivity
		// popup.
		for (int i = 0; i < 3; i++) GameHost.Key(KeyCode.DownArrow);
		GameHost.Key(KeyCode.Return);
		GameHost.Wait(0.5f);
		Assert.Equal(Popup.GamepadSensitivity, Opened);
		// Escape from the sensitivity popup returns to the gamepad options, not to the main menu.
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		Assert.Equal(Popup.OPTIONSGAMEPAD, Opened);
	}

	public static void OptionsSecond(string dir)
	{
		GameHost.Boot(dir);
		GameHost.Wait(1f);
		// After a fresh boot, both flags come from the saved settings, and the channels are muted
		// again at start without any click.
		Assert.False(GameController.instance.soundEnabled);
		Assert.False(GameController.instance.musicEnabled);
		Assert.True(Audio.IsMuted((int)AudioChannels.CHANNEL_OPPONENT));
		Assert.True(Audio.IsMuted((int)AudioChannels.CHANNEL_MUSIC));
	}

	[Fact]
	public void B8_DebugButtons_B7_CoinDisplay()
	{
		string dir = Fresh.DataDir();
		Fresh.Run(typeof(MenuTests), nameof(DebugBody), dir);
		XElement save = Save(dir);
		// Two money-maker clicks of 100 each; the level played and left in DebugBody leads to a
		// save that writes them.
		Assert.Equal("200", save.Element("playerSaveData").Element("coins").Value);
		// adsAway is stored as an attribute of settingsSaveData, not as a child element like the
		// other settings.
		Assert.Equal("true", save.Element("settingsSaveData").Attribute("adsAway").Value);
		var unlocked = save.Element("levelSaveData").Elements()
			.Select(l => l.Element("chapter").Value + "-" + l.Element("id").Value).ToList();
		// All 10 by 10 chapter and level pairs must be in the save, that is 100 entries such as
		// "10-10".
		for (int c = 1; c <= 10; c++)
			for (int l = 1; l <= 10; l++)
				Assert.Contains(c + "-" + l, unlocked);
	}

	public static void DebugBody(string dir)
	{
		BootAnswered(dir);
		// Each click adds 100 coins, so two clicks give the 200 checked below.
		Click("DebugMoneyMaker");
		Click("DebugMoneyMaker");
		Assert.Equal(200, GameController.instance.PlayerCoins);
		Assert.Equal("200", Text("CoinDisplayRightPart/CoinText"));
		// the money maker does not save; the next save writes the coins
		Assert.Equal("0", Save(dir).Element("playerSaveData").Element("coins").Value);
		Click("DebugUnlockAllLevels");
		// Chapter 10, level 10 is the last pair, so its unlock shows that the unlock-all button
		// reached the end.
		Assert.True(GameController.instance.CheckLevelUnlockStatus(10, 10));
		// a level played and left: the coin shops of the earlier scenes no longer hear the ads-away event
		foreach (string panel in new[] { "MainMenuPanel", "TeamSelectionPanel", "JerseySelectionPanel", "ChapterSelectionPanel" }) Click(panel + "/ButtonPlay");
		// Play from level selection, start past the VS popup, pause with Escape, and quit to the
		// main menu. The 6-second wait covers the scene load back.
		Click("LevelSelectionPanel/Level1", 1f);
		Click("VSPopup/StartButtonHolder/StartButton");
		GameHost.Key(KeyCode.Escape);
		Click("PauseMenuPanel/ButtonMainMenu", 6f);
		foreach (string panel in new[] { "LevelSelectionPanel", "ChapterSelectionPanel", "JerseySelectionPanel", "TeamSelectionPanel" }) Click(panel + "/ButtonBack");
		// The log is taken from here on, so only lines written after returning to the menu are
		// checked.
		var log = Fresh.Log();
		Click("DebugAdsAway");
		Assert.True(GameController.adsAway);
		// Any handler left subscribed on a destroyed shop from the earlier scenes would log an
		// exception when the event fires.
		Assert.DoesNotContain(log, line => line.StartsWith("Exception"));
	}

	[Fact]
	public void ButtonsRefuseClicksWhileNotAllowed()
	{
		Fresh.Run(typeof(MenuTests), nameof(ButtonsAllowedBody), Fresh.DataDir());
	}

	public static void ButtonsAllowedBody(string dir)
	{
		BootAnswered(dir);
		// A static flag: the click still lands, since Click asserts that it does, but the button
		// ignores it and the state stays MAIN.
		ButtonBase.buttonsAllowed = false;
		Click("MainMenuPanel/ButtonPlay");
		Assert.Equal(MenuController.MenuState.MAIN, State);
		// Once the flag is set again, the same click moves on to team selection.
		ButtonBase.buttonsAllowed = true;
		Click("MainMenuPanel/ButtonPlay");
		Assert.Equal(MenuController.MenuState.TEAMSELECTION, State);
	}
}
