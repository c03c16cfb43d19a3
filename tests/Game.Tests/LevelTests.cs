using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;
using Menu = IngameMenuController.IngameMenuState;

// B1, C2, C4-C7 and the cup rule: Chapter 1 Level 1 reached through the menus and played with the on-screen pad.
public class LevelTests
{
	static LevelController LC { get { return LevelController.instance; } }
	static LevelInformation LI { get { return LevelInformation.instance; } }
	static Menu MenuState { get { return IngameMenuController.currentIngameMenuState; } }
	/// <summary>
	/// Names of the scenes loaded since the last ToLevelSelection, in order of loading.
	/// </summary>
	static List<string> scenes;

	static void Run(params string[] lines)
	{
		foreach (string line in lines) GameHost.Execute(line);
	}

	static void Click(string path, float wait = 0.5f)
	{
		Assert.True(GameHost.Click(path), path);
		GameHost.Wait(wait);
	}

	/// <summary>
	/// Read from disk on each use, so the asserts see what was last written rather than the game's
	/// memory.
	/// </summary>
	static XElement Save { get { return XElement.Load(Path.Combine(Application.persistentDataPath, "saveData.xml")); } }
	static string SavedCoins { get { return Save.Element("playerSaveData").Element("coins").Value; } }

	static XElement Level(int chapter, int id)
	{
		// Compared as text. Null when that level has no entry; SingleOrDefault throws if it is
		// saved twice.
		return Save.Element("levelSaveData").Elements().SingleOrDefault(l => l.Element("chapter").Value == chapter + "" && l.Element("id").Value == id + "");
	}

	static void ToLevelSelection(string dir, int moneyMakerClicks = 0)
	{
		GameHost.Boot(dir);
		scenes = new List<string>();
		EngineLoop.SceneLoaded += (index, name) => scenes.Add(name);
		GameHost.Wait(1f);
		Click("ButtonYes", 1f);
		// Each click gives 100 coins: TimeOut passes 2 and expects 200.
		for (int i = 0; i < moneyMakerClicks; i++) Click("DebugMoneyMaker");
		foreach (string panel in new[] { "MainMenuPanel", "TeamSelectionPanel", "JerseySelectionPanel", "ChapterSelectionPanel" }) Click(panel + "/ButtonPlay");
		Assert.Equal(MenuController.MenuState.LEVELSELECTION, MenuController.instance.currentMenuState);
	}

	static void AssertLoaded(string level)
	{
		// Only the last two loads count: the LoadingScreen and then the level, with nothing after
		// it.
		Assert.Equal(new[] { "LoadingScreen", level }, scenes.Skip(scenes.Count - 2));
	}

	// Level 1 through the LoadingScreen, then the VS popup's start button: the level starts with the ball at the first player.
	static void StartLevel1(string dir, int moneyMakerClicks = 0)
	{
		ToLevelSelection(dir, moneyMakerClicks);
		Click("LevelSelectionPanel/Level1", 1f);
		AssertLoaded("Chapter_1_Level_1");
		Assert.Equal(Menu.INTRO, MenuState);
		Click("VSPopup/StartButtonHolder/StartButton");
		Assert.Equal(Menu.NONE, MenuState);
		Assert.Equal(LevelState.IDLE, LevelController.CurrentState);
	}

	// The on-screen pad pulled 120 px to the left: full strength to the right.
	static void Shoot(float wait)
	{
		Run("down 208 180", "move 88 180", "wait 0.2", "up 88 180");
		GameHost.Wait(wait);
	}

	static void WaitFor(System.Func<bool> condition, float seconds)
	{
		// Thirty steps per second, so 10 s is at most 300 steps. Fails if the condition is still
		// false at the end.
		for (int i = 0; i < seconds * 30 && !condition(); i++) EngineLoop.Step();
		Assert.True(condition());
	}

	[Fact]
	public void B1_MenusLeadToLevel1ThroughLoadingScreen_LockedLevelRefuses()
	{
		Fresh.Run(typeof(LevelTests), nameof(MenusToLevel), Fresh.DataDir());
	}

	static void MenusToLevel(string dir)
	{
		ToLevelSelection(dir);
		Click("LevelSelectionPanel/Level2", 1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(MenuController.MenuState.LEVELSELECTION, MenuController.instance.currentMenuState);
		Click("LevelSelectionPanel/Level1", 1f);
		AssertLoaded("Chapter_1_Level_1");
		Assert.Equal(new[] { 1, 1 }, new[] { GameController.instance.currentChapter, GameController.instance.currentLevel });
		// Level 1 allows 60 s of play; Win expects 64 for level 2.
		Assert.Equal(60, LC.MaxPlayTime);
	}

	[Fact]
	public void C2_PadDragAims_ReleaseShoots_ClockStarts()
	{
		Fresh.Run(typeof(LevelTests), nameof(AimAndShoot), Fresh.DataDir());
	}

	static void AimAndShoot(string dir)
	{
		StartLevel1(dir);
		Assert.False(LC.GameStarted);
		Run("down 208 180", "move 88 180", "wait 0.2");
		Assert.Equal(LevelState.DRAG, LevelController.CurrentState);
		Assert.True(LC.shootIndicator.GetIndicatorMoreThanOne());
		// The aim points away from the pull: the pad is dragged left, and the aim ends more than 5
		// units right of the ball.
		Assert.True(InputController.IngamePadPosition.x > LC.ball.transform.position.x + 5f);
		// The clock does not run before the first shot.
		Assert.Equal(60f, LI.GetCurrentGametimeAsFloat(), 1);
		Run("up 88 180", "wait 0.2");
		Assert.True(LC.GameStarted);
		Assert.True(LC.ball.transform.position.x > LevelScene.Player1X + 2f);
		// the second player catches the pass
		GameHost.Wait(1f);
		Assert.Equal(LevelState.IDLE, LevelController.CurrentState);
		Assert.Equal(LevelScene.Player2X, LC.currentPlayer.transform.position.x, 0);
		// About a second has passed since the shot, so between 0.5 and 2 s are gone.
		Assert.InRange(LI.GetCurrentGametimeAsFloat(), 58f, 59.5f);
		// he starts falling as the pad is released: the shot is called off, he keeps the ball and shoots once landed
		PlayerController player = LC.currentPlayer;
		Transform holder = player.transform.parent;
		Run("down 208 180", "move 88 180", "wait 0.2");
		// The holder is lifted and given a falling speed, so the release comes in mid-air.
		holder.position += Vector3.up;
		holder.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -3f);
		// Only 0.04 s, so the state is read before he lands.
		Run("up 88 180", "wait 0.04");
		Assert.Equal(LevelState.IDLE, LevelController.CurrentState);
		GameHost.Wait(2f);
		Assert.True(player.getKeepingBall());
		Shoot(0.2f);
		Assert.False(player.getKeepingBall());
	}

	[Fact]
	public void C4_BallKnocksOutEnemies_TimeBonus_LastKillUnlocksGoal()
	{
		Fresh.Run(typeof(LevelTests), nameof(KnockOut), Fresh.DataDir());
	}

	static void KnockOut(string dir)
	{
		StartLevel1(dir);
		Assert.Equal(2, LC.GetRequiredKills());
		// the normal enemy set up without a movement script (optional) falls and is knocked out without errors
		List<string> log = Fresh.Log();
		GameObject body = GameObject.Find("EnemyBody");
		// Runs the enemy without a movement script, the case that must not log an exception.
		body.GetComponent<EnemyFollowPosition>().Set("myMovementScript", null);
		body.transform.position += Vector3.up;
		GameHost.Wait(1f);
		Assert.True(body.GetComponent<EnemyFollowPosition>().currentlyFalling);
		Shoot(1.5f);
		// the normal enemy: one kill, +3 s the moment he falls
		Run("down 208 180", "move 88 180", "wait 0.2", "up 88 180");
		float before = LI.GetCurrentGametimeAsFloat();
		// Keeps the clock from the frame before the kill, so the difference is the bonus alone: +3
		// s less one frame's drain.
		for (int i = 0; i < 90 && LC.GetKillCounter() == 0; i++)
		{
			before = LI.GetCurrentGametimeAsFloat();
			EngineLoop.Step();
		}
		Assert.Equal(1, LC.GetKillCounter());
		Assert.InRange(LI.GetCurrentGametimeAsFloat() - before, 2.8f, 4f);
		Assert.DoesNotContain(log, line => line.StartsWith("Exception"));
		Assert.False(LC.unlockedGoal);
		GameHost.Wait(2.5f);
		// the heavy enemy takes two hits; the last required kill unlocks the keeper's goal
		Shoot(1.9f);
		// The first hit on the heavy enemy is no kill; he stays in the list.
		Assert.Equal(1, LC.GetKillCounter());
		Assert.Single(LC.enemies);
		Run("down 208 180", "move 88 180", "wait 0.2", "up 88 180");
		WaitFor(() => LC.GetKillCounter() == 2, 3f);
		Assert.Empty(LC.enemies);
		Assert.True(LC.unlockedGoal);
		// The unlocked goal turns the keeper's colliders into triggers, so the ball passes through
		// him.
		Assert.All(LC.keeper.GetComponents<BoxCollider2D>(), c => Assert.True(c.isTrigger));
	}

	[Fact]
	public void C5_GoalWins_CupsByTimeLeftSaved_NextLevelUnlockedAndPlayed_CoinsBanked()
	{
		Fresh.Run(typeof(LevelTests), nameof(Win), Fresh.DataDir());
	}

	static void Win(string dir)
	{
		StartLevel1(dir);
		// Coins picked up in the level are banked only when it ends: 3 here, then 3 held and 3
		// saved.
		for (int i = 0; i < 3; i++) LC.AddCoin();
		Shoot(1.5f);
		// a lob over the keeper while the goal is locked: kept out; Space brings the ball back
		Run("down 208 180", "move 128 110", "wait 0.2", "up 128 110", "wait 5");
		Assert.NotEqual(LevelState.GOAL, LevelController.CurrentState);
		Assert.False(LC.keeper.GetGoalUnlocked());
		Run("key Space", "wait 1");
		Assert.Equal(LevelScene.Player2X, LC.currentPlayer.transform.position.x, 0);
		Shoot(2.5f);
		Shoot(1.9f);
		Shoot(0f);
		WaitFor(() => LevelController.CurrentState == LevelState.GOAL, 10f);
		// the clock stops at the goal; with exactly the cup 2 time left the level gets two cups
		LI.SetGameTime(LC.Cup2Time + Time.deltaTime);
		WaitFor(() => MenuState == Menu.FINISH, 5f);
		XElement level = Level(1, 1);
		Assert.Equal("2", level.Element("cups").Value);
		// Parsed with the invariant culture so the check does not depend on the machine's locale.
		Assert.Equal(LC.Cup2Time, float.Parse(level.Element("time").Value, System.Globalization.CultureInfo.InvariantCulture), 2);
		// A win unlocks the next level of the same chapter only, not the next chapter.
		Assert.NotNull(Level(1, 2));
		Assert.Null(Level(2, 1));
		Assert.Equal(3, GameController.instance.PlayerCoins);
		Assert.Equal("3", SavedCoins);
		GameHost.Wait(1f);
		Click("LevelFinishPanel/ButtonPlay", 6f);
		AssertLoaded("Chapter_1_Level_2");
		Assert.Equal(2, GameController.instance.currentLevel);
		Assert.Equal(64, LC.MaxPlayTime);
	}

	[Fact]
	public void C6_TimeOut_ExtraTimeBought_ThenDeclined_LevelLost_NoCups()
	{
		Fresh.Run(typeof(LevelTests), nameof(TimeOut), Fresh.DataDir());
	}

	static void TimeOut(string dir)
	{
		// Two money-maker clicks: 200 coins, enough for one extra time at 100.
		StartLevel1(dir, 2);
		Assert.Equal(200, GameController.instance.PlayerCoins);
		LC.AddCoin();
		Shoot(1f);
		// One second left, so the time runs out within the wait after it.
		LI.SetGameTime(1f);
		GameHost.Wait(1f);
		Assert.Equal(Menu.EXTRATIME, MenuState);
		// The game stands still while the offer is open.
		Assert.True(Time.timeScale < 0.01f);
		// "get it": 100 coins for more time, play goes on
		Click("ExtraTimePanel/Popup/ButtonGetIt");
		Assert.Equal(Menu.NONE, MenuState);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(100, GameController.instance.PlayerCoins);
		// Bought time puts between 10 and 15 s on the clock.
		Assert.InRange(LI.GetCurrentGametimeAsFloat(), 10f, 15f);
		// the second offer is not taken within its time: lost, coins banked, no cups
		LI.SetGameTime(1f);
		GameHost.Wait(1f);
		Assert.Equal(Menu.EXTRATIME, MenuState);
		// Still open after 10 s and lost by 11.5 s: the offer ends in between.
		GameHost.Wait(9f);
		Assert.Equal(Menu.EXTRATIME, MenuState);
		GameHost.Wait(1.5f);
		Assert.Equal(Menu.LOST, MenuState);
		Assert.True(ExtraTimeController.userHasNotBoughtExtratime);
		Assert.NotNull(GameObject.Find("LevelLostPanel/ButtonRestart"));
		// A lost level saves 0 cups and unlocks nothing.
		Assert.Equal("0", Level(1, 1).Element("cups").Value);
		Assert.Null(Level(1, 2));
		// 100 coins left after buying, plus the 1 picked up: 101.
		Assert.Equal("101", SavedCoins);
	}

	[Fact]
	public void C7_EscapePausesAndResumes_OptionsSaved_RestartReloads_VSPopupOfferwallAndLevelSelection()
	{
		Fresh.Run(typeof(LevelTests), nameof(PauseRestartQuit), Fresh.DataDir());
	}

	static void PauseRestartQuit(string dir)
	{
		StartLevel1(dir);
		Shoot(1.5f);
		LevelState playing = LevelController.CurrentState;
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		Assert.Equal(Menu.PAUSE, MenuState);
		Assert.Equal(LevelState.PAUSE, LevelController.CurrentState);
		Assert.True(Time.timeScale < 0.01f);
		float paused = LI.GetCurrentGametimeAsFloat();
		GameHost.Wait(1f);
		// The clock does not move during the pause.
		Assert.Equal(paused, LI.GetCurrentGametimeAsFloat());
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		Assert.Equal(Menu.NONE, MenuState);
		Assert.Equal(playing, LevelController.CurrentState);
		Assert.Equal(1f, Time.timeScale);
		// the pause menu's play button resumes as well
		GameHost.Key(KeyCode.Escape);
		Click("PauseMenuPanel/ButtonPlay");
		Assert.Equal(Menu.NONE, MenuState);
		Assert.Equal(playing, LevelController.CurrentState);
		// the pause menu's options: music off, saved
		GameHost.Key(KeyCode.Escape);
		Click("PauseMenuPanel/ButtonOptions");
		Assert.Equal(MenuControllerParent.MenuPopup.OPTIONSTOUCH, MenuControllerParent.currentPopupOpened);
		Click("ButtonToggleMusic");
		Assert.Equal("false", Save.Element("settingsSaveData").Element("musicEnabled").Value);
		// the keyboard info over them; Escape closes it, the options and the pause, and a shot moves the ball
		Click("ButtonKeyboard");
		Assert.Equal(MenuControllerParent.MenuPopup.KEYBOARDINFO, MenuControllerParent.currentPopupOpened);
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		Assert.Equal(MenuControllerParent.MenuPopup.OPTIONSTOUCH, MenuControllerParent.currentPopupOpened);
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		Assert.Equal(Menu.PAUSE, MenuState);
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		Assert.Equal(Menu.NONE, MenuState);
		Vector3 ball = LC.ball.transform.position;
		Shoot(1f);
		Assert.NotEqual(ball, LC.ball.transform.position);
		GameHost.Key(KeyCode.Escape);
		GameHost.Wait(0.5f);
		// restart from the pause menu by arrow keys (play, options, restart): the same level again from the start
		LevelController first = LC;
		GameHost.Key(KeyCode.LeftArrow);
		GameHost.Key(KeyCode.UpArrow);
		GameHost.Key(KeyCode.Return);
		GameHost.Wait(6f);
		AssertLoaded("Chapter_1_Level_1");
		// A restart loads the scene again, so a new LevelController replaces the old one.
		Assert.NotSame(first, LC);
		Assert.Equal(Menu.INTRO, MenuState);
		Assert.False(LC.GameStarted);
		Assert.Equal(1f, Time.timeScale);
		// the VS popup's SuperSonic box: the offerwall, which the Dummy closes at once
		List<string> log = Fresh.Log();
		Click("SuperSonicBox");
		Assert.Contains("Log Offerwall Closed", log);
		Assert.DoesNotContain(log, line => line.StartsWith("Exception"));
		// its level selection button: back to the main menu's level selection
		Click("VSPopup/LevelSelectionButtonHolder/LevelSelectionButton", 6f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(MenuController.MenuState.LEVELSELECTION, MenuController.instance.currentMenuState);
	}

	[Fact]
	public void CupRule_TimeLeftAtCupTimeGivesThatCup_JustBelowOneLess()
	{
		Fresh.Run(typeof(LevelTests), nameof(CupBoundaries), Fresh.DataDir());
	}

	static void CupBoundaries(string dir)
	{
		StartLevel1(dir);
		int[] cupTimes = { LC.Cup1Time, LC.Cup2Time, LC.Cup3Time };
		// Cup 1 at 5 s left, cup 2 at 20, cup 3 at 30.
		Assert.Equal(new[] { 5, 20, 30 }, cupTimes);
		for (int cups = 1; cups <= 3; cups++)
		{
			LI.SetGameTime(cupTimes[cups - 1] + Time.deltaTime);
			Assert.Equal(cups, LI.GetCurrentCups());
			// 0.6 s under each cup time gives one cup less: 19.4 s for cup 2 gives one.
			LI.SetGameTime(cupTimes[cups - 1] - 0.6f + Time.deltaTime);
			Assert.Equal(cups - 1, LI.GetCurrentCups());
		}
	}
}
