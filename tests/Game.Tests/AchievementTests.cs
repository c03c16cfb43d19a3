/*
 * Checks achievements, chapter highscores and social sign-in by playing the game through GameHost
 * script lines, each test body running in its own fresh start (Fresh.Run) with a new data folder.
 * WinLevel takes the menus to a Chapter 1 level and wins it with four shots, and the other helpers
 * read the resulting UI text, progress and saved XML. Answers joins SocialGamingManager as a
 * delegate and records every callback it gets, so a test can check what the platform answered
 * without a signed-in user. D1 starts the game twice on one folder, so its second start reads only
 * what the first one saved.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galrerel;
using UnityEngine;
using Xunit;

// D1-D4: achievements counted, unlocked and saved; the achievements list; chapter highscores; social sign-in and sync.
public class AchievementTests
{
	// Records what SocialGamingManager answers its delegates: method name and arguments.
	public class Answers : DispatchProxy
	{
		/// <summary>
		/// Each entry holds the method name at index 0, then that call's arguments in order, so
		/// index 1 is the first argument.
		/// </summary>
		public readonly List<object[]> Calls = new List<object[]>();

		/// <summary>
		/// DispatchProxy sends every call made through the delegate interface here; each call is
		/// recorded, and null is returned for all of them.
		/// </summary>
		protected override object Invoke(MethodInfo method, object[] args)
		{
			Calls.Add(new object[] { method.Name }.Concat(args).ToArray());
			return null;
		}

		public static Answers Listen()
		{
			// The proxy implements the delegate interface and is also an Answers instance, which
			// is why the cast on the return line works.
			SocialGamingManager.Delegate answers = Create<SocialGamingManager.Delegate, Answers>();
			SocialGamingManager.Instance.AddDelegate(answers, null);
			return (Answers)answers;
		}

		/// <summary>
		/// c[0] is always the string that Invoke stored, so the cast cannot fail.
		/// </summary>
		public List<object[]> Named(string name) { return Calls.Where(c => (string)c[0] == name).ToList(); }
	}

	// Menu -> Chapter 1 Level n (the debug button unlocks all levels) and the four shots of level-win.txt that win it.
	static void WinLevel(int level)
	{
		var lines = new List<string> { "wait 2", "click ButtonYes", "wait 1", "click DebugUnlockAllLevels", "wait 0.5" };
		foreach (string panel in new[] { "MainMenuPanel", "TeamSelectionPanel", "JerseySelectionPanel", "ChapterSelectionPanel" })
			lines.AddRange(new[] { "click " + panel + "/ButtonPlay", "wait 1" });
		lines.AddRange(new[] { "click LevelSelectionPanel/Level" + level, "wait 6", "click VSPopup/BallSelection/BallShopButton0", "click VSPopup/BallSelection/BallShopButton0", "wait 1" });
		// Each shot presses the pad at x 208, drags 120 px left and releases; the waits after the
		// shots differ, and the final 10 s leaves time for the finish menu to come up.
		foreach (string wait in new[] { "1.5", "2.5", "1.9", "10" })
			lines.AddRange(new[] { "down 208 180", "move 88 180", "wait 0.2", "up 88 180", "wait " + wait });
		foreach (string line in lines) GameHost.Execute(line);
		// A caller can rely on the level being won, with the finish panel open.
		Assert.Equal(IngameMenuController.IngameMenuState.FINISH, IngameMenuController.currentIngameMenuState);
	}

	// The finish panel's highscore button opens the highscore popup.
	static Transform OpenHighscorePopup()
	{
		Assert.True(GameHost.Click("LevelFinishPanel/ButtonLocalHighscore/ButtonLocalHighscore"));
		GameHost.Wait(0.5f);
		Assert.Equal(MenuControllerParent.MenuPopup.HIGHSCORE, MenuControllerParent.currentPopupOpened);
		return MenuControllerParent.currentMenuController.GetPopupInstance(MenuControllerParent.MenuPopup.HIGHSCORE).transform;
	}

	static string Text(Transform parent, string path) { return parent.FindChild(path).GetComponent<CCText>().Text; }

	// the backend's answer to a sign-in
	static void SignIn()
	{
		// The player id "me" is the same one that ChapterScore later uses in its leaderboard
		// entry, so that entry counts as the player's own.
		SocialGamingManager.Instance.OnNativeMessageReceived((int)miberen.SocialGamingConnector.CallbackMethods.CALLBACK_ON_LOGIN, "GooglePlay", new[] { "me" }, null);
		Assert.True(SocialGamingController.loggedIntoSocialGaming);
	}

	static float Progress(string id) { return AchievementsController.instance.GetAchievement(id).Progress; }

	/// <summary>
	/// The progress expected after one win of level 10, checked both straight after the win and
	/// after a restart from the saved data.
	/// </summary>
	static readonly Dictionary<string, float> won = new Dictionary<string, float>
	{
		{ "fightbullies", 1f }, { "99problems", 2f }, { "topscorer", 1f }, { "newcomer", 1f }, { "mindthegap", 0f },
	};

	[Fact]
	public void D1_LevelCountsProgress_UnlockShowsHudTitle_ProgressSaved()
	{
		string dir = Fresh.DataDir();
		// Both starts share dir: the first plays and saves, the second only loads, so a value seen
		// in ReadProgress must have come from the save.
		Fresh.Run(typeof(AchievementTests), nameof(UnlockNewcomer), dir);
		Fresh.Run(typeof(AchievementTests), nameof(ReadProgress), dir);
	}

	static void UnlockNewcomer(string dir)
	{
		GameHost.Boot(dir);
		WinLevel(10);
		foreach (var p in won) Assert.Equal(p.Value, Progress(p.Key));
		Assert.True(Progress("neat") > 0f);
		Assert.Equal("Newcomer", Text(HUDAchievementDisplay.instance.transform, "TitleText"));
	}

	static void ReadProgress(string dir)
	{
		GameHost.Boot(dir);
		GameHost.Wait(1f);
		foreach (var p in won) Assert.Equal(p.Value, Progress(p.Key));
		// Newcomer is the only achievement at full progress, which gives 1 of 28.
		Assert.Equal("1/28", Text(GameObject.Find("MainMenuPanel/AchievementsTotal").transform, "Text"));
	}

	[Fact]
	public void D2_ListShowsEveryAchievementWithProgressOrTick_AndCount()
	{
		Fresh.Run(typeof(AchievementTests), nameof(AchievementList), Fresh.DataDir());
	}

	static void AchievementList(string dir)
	{
		GameHost.Boot(dir);
		WinLevel(10);
		Transform panel = OpenHighscorePopup().FindChild("AchievementPanel");
		Transform list = panel.FindChild("AchievementScrollHolder");
		// One row per achievement; 28 also matches the count text and the number of submissions in
		// D4.
		Assert.Equal(28, list.childCount);
		Assert.Equal("1/28", Text(panel, "AchievementsCount/Text"));
		Assert.True(list.FindChild("newcomer/AchievementTick").gameObject.activeSelf);
		Assert.False(list.FindChild("newcomer/AchievementProgressText").gameObject.activeSelf);
		Assert.Equal("1 / 10", Text(list, "fightbullies/AchievementProgressText"));
		Assert.Equal("Fight the Bullies", Text(list, "fightbullies/AchievementTitleText"));
		Assert.False(list.FindChild("fightbullies/AchievementTick").gameObject.activeSelf);
		// goal 1, not reached: neither progress nor tick
		Assert.False(list.FindChild("mindthegap/AchievementProgressText").gameObject.activeSelf);
		Assert.False(list.FindChild("mindthegap/AchievementTick").gameObject.activeSelf);
		// a row whose achievement is not in the data starts without error
		var log = Fresh.Log();
		// A copy of the "neat" row, given an itemID that is not in the achievement data and placed
		// in the list; the wait lets it start.
		Object.Instantiate(list.FindChild("neat").GetComponent<AchievementScrollItem>()).Set("itemID", "nosuch").transform.parent = list;
		GameHost.Wait(0.1f);
		// Log lines begin with their log type, so any logged exception would start with
		// "Exception".
		Assert.DoesNotContain(log, line => line.StartsWith("Exception"));
		Assert.True(GameHost.Click("IngameHighscorePopup(Clone)/ButtonClose"));
		GameHost.Wait(0.5f);
		Assert.Equal(MenuControllerParent.MenuPopup.NONE, MenuControllerParent.currentPopupOpened);
	}

	[Fact]
	public void D3_WonLevelSetsChapterScore_SubmitsIt_PopupShowsIt_OnlineButtonsReachTheDummy()
	{
		Fresh.Run(typeof(AchievementTests), nameof(ChapterScore), Fresh.DataDir());
	}

	static void ChapterScore(string dir)
	{
		GameHost.Boot(dir);
		Answers answers = Answers.Listen();
		// the last level of the chapter counts too
		WinLevel(10);
		int score = GameController.instance.GetChapterSet(1).score;
		Assert.True(score > 0);
		// The chapter score is the level 10 time in hundredths: a time of 12.347 s gives
		// RoundToInt(1234.7) = 1235.
		Assert.Equal(Mathf.RoundToInt(GameController.instance.GetTime(1, 10) * 100f), score);
		// Without a sign-in the submission comes back as a failure, and it must be the only one.
		object[] submitted = Assert.Single(answers.Named("OnFailedToSubmitScore"));
		// Skip(2) drops the method name and the first argument, leaving the leaderboard id "1" and
		// the score as a long.
		Assert.Equal(new object[] { "1", (long)score }, submitted.Skip(2));
		Assert.Equal(score.ToString(), Text(OpenHighscorePopup(), "HighscorePanel/HighscoreScrollHolder/Chapter1/ScoreText"));
		// the online leaderboard and achievements: the Dummy closes its view at once
		Assert.True(GameHost.Click("ButtonHighscoreHSPopup"));
		Assert.True(GameHost.Click("ButtonAchievementHSPopup"));
		GameHost.Wait(0.2f);
		// One closed callback for each of the two buttons.
		Assert.Equal(2, answers.Named("OnSocialGamingUIClosed").Count);
		// signed in, chapter 10's leaderboard has a better score of the player, listed first: it is saved
		SignIn();
		SocialGamingController.instance.OnScoresReceived("GooglePlay", "10", new List<SocialGamingManager.ScoreEntry> {
			new SocialGamingManager.ScoreEntry(new SocialGamingManager.PlayerProfile("me"), 5000),
			new SocialGamingManager.ScoreEntry(new SocialGamingManager.PlayerProfile("other"), 3000) });
		// The player's 5000 is the top entry and beats the local score, so it is written to
		// saveData.xml.
		Assert.Contains("<score>5000</score>", System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "saveData.xml")));
	}

	[Fact]
	public void D4_SignInAndSyncRunOnTheDummyAnswers()
	{
		Fresh.Run(typeof(AchievementTests), nameof(SignInAndSync), Fresh.DataDir());
	}

	static void SignInAndSync(string dir)
	{
		GameHost.Boot(dir);
		GameHost.Wait(1f);
		// After boot and a second of frames, the game's controller has registered itself as a
		// delegate.
		Assert.Contains(SocialGamingController.instance, SocialGamingManager.Instance.GetDelegates(null));
		Answers answers = Answers.Listen();
		var errors = new List<string>();
		// Errors and exceptions from here on are collected and must be none by the end.
		Application.RegisterLogCallback((message, stack, type) => { if (type == LogType.Error || type == LogType.Exception) errors.Add(message); });

		SocialGamingController.LogIntoSocialGaming();
		GameHost.Wait(0.2f);
		Assert.Single(answers.Named("OnLoginFailed"));
		Assert.False(SocialGamingController.loggedIntoSocialGaming);

		// what OnLogin would start, and the push of the local achievements
		HighscoreController.SyncAllLeaderboards();
		AchievementsController.SyncOnlineAchievementsWithLocal();
		AchievementsController.SyncOfflineWithOnlineAchievements();
		GameHost.Wait(0.2f);
		// One request per chapter leaderboard, "1" through "10" in order; c[2] is the second
		// argument of each call.
		Assert.Equal(Enumerable.Range(1, 10).Select(c => c.ToString()), answers.Named("OnFailedToReceiveScores").Select(c => c[2]));
		Assert.Single(answers.Named("OnFailedToReceiveAchievements"));
		// One failed submission for each of the 28 achievements.
		Assert.Equal(28, answers.Named("OnFailedToSubmitAchievement").Count);
		// signed in, an unlocked achievement is not shown on the HUD and leaves the power-up banner alone
		SignIn();
		GameController.UpdateLocalAchievementProgress("newcomer", 1f);
		GameHost.Wait(0.2f);
		HUDPowerUpDisplay.instance.Show(PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY);
		GameHost.Wait(0.1f);
		Assert.True(HUDPowerUpDisplay.instance.isShowing);
		Assert.Empty(errors);
	}
}
