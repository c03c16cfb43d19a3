/*
 * Plays levels from text scripts of GameHost commands and checks the game at marked comment lines
 * in those scripts. Start loads the script into the static array and boots the game. Each RunTo
 * then executes lines from the static cursor until it reaches the next "# mark" comment, leaving
 * the cursor on that comment. The following RunTo therefore resumes exactly where the last one
 * stopped, so the marks must be asked for in script order. PlatformTests uses Start and RunTo in
 * the same way, so the two files share this cursor state.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Popup = MenuControllerParent.MenuPopup;

// C8-C10: the levels LevelExtras fills, played by the scripts host/scripts/extras-*.txt, checked at their comments.
public class PlayExtrasTests
{
	static LevelController LC { get { return LevelController.instance; } }
	/// <summary>
	/// The lines of the current script and the index of the next line to run. Start resets both,
	/// and RunTo advances the index.
	/// </summary>
	static string[] script;
	static int next;

	/// <summary>
	/// CallerFilePath fills source with the calling file's path at compile time. The script is then
	/// found at ../../host/scripts/extras-&lt;name&gt;.txt relative to that file's folder, so
	/// "platforms" reads extras-platforms.txt. PlatformTests sits in the same folder, so its calls
	/// find the same scripts.
	/// </summary>
	internal static void Start(string dir, string name, [CallerFilePath] string source = null)
	{
		// File.ReadAllLines runs before the boot, so a missing script throws before the game
		// starts.
		script = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(source), "..", "..", "host", "scripts", "extras-" + name + ".txt"));
		next = 0;
		GameHost.Boot(dir);
	}

	// Runs the script up to its comment that starts with mark, or to its end.
	internal static void RunTo(string mark = null)
	{
		// The loop starts at the saved cursor, which may be the mark line where the last call
		// stopped. If that line does not match the new mark, it is passed to Execute like any
		// other line.
		for (; next < script.Length; next++)
		{
			// Matches a line prefix, so mark "2:" stops at a line such as "# 2: ...". The cursor
			// stays on that line, which has not been executed.
			if (mark != null && script[next].StartsWith("# " + mark)) return;
			GameHost.Execute(script[next]);
		}
		// Reaching the end of the script is correct only when no mark was asked for; a mark that
		// was never found fails here.
		Assert.Null(mark);
	}

	/// <summary>
	/// Reports whether the camera behaviour of type T is currently enabled on the scene's camera
	/// controller.
	/// </summary>
	static bool CameraOn<T>() where T : ICameraBehaviour { return CameraController.instance.GetCameraBehaviour<T>().enabled; }

	/// <summary>
	/// The name of the object above the current player, such as "Player2", which the tests use to
	/// tell the players apart.
	/// </summary>
	static string Holder { get { return LC.currentPlayer.transform.parent.name; } }

	[Fact]
	public void C8_DestructionKnocksOutTheHeavyAtOnceUntilItRunsOut_CoinBanked_C10_TutorialGoalAndPanCameras_LetterBoxAndSpriteEffects()
	{
		Fresh.Run(typeof(PlayExtrasTests), nameof(PowerUpLevel), Fresh.DataDir());
	}

	static void PowerUpLevel(string dir)
	{
		Start(dir, "powerup");
		RunTo("enter closes");
		// While the tutorial popup is open, the ball already carries the destruction power-up and
		// the level is paused.
		Assert.Equal(PowerUp.PowerUpType.T_POWERUP_DESTRUCTION, LC.ball.powerupType);
		Assert.Equal(Popup.TUTORIAL, MenuControllerParent.currentPopupOpened);
		Assert.Equal(LevelState.PAUSE, LevelController.CurrentState);
		// Closing the tutorial resumes play; the ball reaches Player2, and the tutorial counts as
		// shown once.
		RunTo("2:");
		Assert.Equal(Popup.NONE, MenuControllerParent.currentPopupOpened);
		Assert.Equal("Player2", Holder);
		Assert.Equal(1, TutorialController.GetTimesShowed("Tutorial_4"));
		RunTo("3:");
		// At mark 3, the heavy's hitPoints field reads 2.
		Assert.Equal(2, (int)UnityEngine.Object.FindObjectOfType<EnemyHeavy>().Get("hitPoints"));
		// the pass picked up the coin on its way
		Assert.False(GameObject.Find("Coin"));
		// The coins before the goal, so that exactly one banked coin can be checked afterwards.
		int coins = GameController.instance.PlayerCoins;
		RunTo("then the pan");
		Assert.Null(UnityEngine.Object.FindObjectOfType<EnemyHeavy>());
		Assert.Equal(LevelState.GOAL, LevelController.CurrentState);
		Assert.True(CameraOn<GoalCamera>());
		RunTo("back to");
		Assert.True(CameraOn<PanCamera>());
		Assert.Equal(IngameMenuController.IngameMenuState.FINISH, IngameMenuController.currentIngameMenuState);
		// Both the live coin count and the raw text of the save file must show one more coin than
		// before.
		Assert.Equal(coins + 1, GameController.instance.PlayerCoins);
		Assert.Contains("<coins>" + (coins + 1) + "</coins>", File.ReadAllText(Path.Combine(dir, "saveData.xml")));
		Assert.True(UnityEngine.Object.FindObjectOfType<Mascot>().isStunned);
		Assert.Equal(PowerUp.PowerUpType.T_POWERUP_NONE, LC.ball.powerupType);
		Assert.Null(GameObject.Find("PowerUpDestruction"));
		// the goal's letter box moves out by shrinking from its full height
		GUITexture bar = GameObject.Find("BottomLetterbox").GetComponent<GUITexture>();
		// The full height is read first. After 0.1 s of moving out, the bar must have shrunk by at
		// least one pixel and be no less than half its height.
		float full = bar.pixelInset.height;
		LetterBox.Instance.MoveOut();
		GameHost.Wait(0.1f);
		Assert.InRange(bar.pixelInset.height, full / 2f, full - 1f);
		SpriteEffects();
	}

	// Effects on sprites of the running level: a fade that calls once, a rotation kept by the animation, a scale
	// that settles on its target, and fades and spins that go on unscaled while the time scale is zero.
	static void SpriteEffects()
	{
		// Makes sure game time runs normally before the timed checks below.
		Time.timeScale = 1f;
		Color color = Color.white;
		// Fading the local colour from 1 toward 0 lowers its alpha below 1.
		color.Fade(1f, 0f);
		Assert.True(color.a < 1f);
		GameObject sprite = SceneKit.Art("Effect", 1f, 1f);
		sprite.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
		int calls = 0;
		// With fadeSpeed 3 the fade ends well within the 1-second wait, and its delegate must be
		// called exactly once.
		sprite.AddComponent<FadeOutAndCall>().Set("del", new EventDelegate(() => calls++)).Set("fadeSpeed", 3f);
		sprite.AddComponent<TransformAnimation>().Set("alwaysAnimate", true);
		// Compared exactly, so the scale must land on the target and not just come close to it.
		sprite.AddComponent<ScaleToTargetScale>().Set("targetScale", new Vector3(2f, 2f, 2f));
		GameHost.Wait(1f);
		Assert.Equal(1, calls);
		Assert.Equal(30f, sprite.transform.eulerAngles.z, 1);
		Assert.Equal(new Vector3(2f, 2f, 2f), sprite.transform.localScale);
		GameObject spin = SceneKit.Art("Spin", 1f, 1f);
		spin.AddComponent<SpriteFade>();
		// At 90 degrees per second, unscaled: 0.2 s gives 18 degrees even though the time scale is
		// set to 0 below.
		spin.AddComponent<Rotate>().Set("rotate360", true).Set("speed", 90f).Set("timeScaleIndependent", true);
		Time.timeScale = 0f;
		GameHost.Wait(0.2f);
		// The fade also advances on unscaled time; after 0.2 s its alpha lies between 0.5 and 0.7.
		Assert.InRange(spin.GetComponent<SpriteRenderer>().color.a, 0.5f, 0.7f);
		Assert.Equal(18f, spin.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void C9_PlatformMoves_DestroyableBreaks_SeesawTiltsUnderStone_FlapTurns()
	{
		Fresh.Run(typeof(PlayExtrasTests), nameof(PlatformLevel), Fresh.DataDir());
	}

	static void PlatformLevel(string dir)
	{
		Start(dir, "platforms");
		RunTo("1:");
		Transform moving = GameObject.Find("MovingPlatform").transform;
		// The moving platform's x is recorded at mark 1, mark 2 and the end of the script.
		var xs = new List<float>();
		Transform left = GameObject.Find("LeftBalancePlatform").transform, right = GameObject.Find("RightBalancePlatform").transform;
		// The seesaw starts level, with both platforms at the same height.
		Assert.Equal(left.position.y, right.position.y);
		xs.Add(moving.position.x);
		RunTo("2:");
		xs.Add(moving.position.x);
		// By mark 2 the destroyable platform is gone, the left side carries a weight of 8, and the
		// right platform stands 6 units above the left.
		Assert.Null(GameObject.Find("DestroyablePlatform"));
		Assert.Equal(8, left.GetComponent<BalancingScript>().GetWeight());
		Assert.Equal(6f, right.position.y - left.position.y, 2);
		// The flap has not turned yet; by the end of the script it stands at 270 degrees.
		Assert.Equal(0f, GameObject.Find("InfluenceablePlatform").transform.eulerAngles.z);
		RunTo();
		xs.Add(moving.position.x);
		Assert.Equal(270f, GameObject.Find("InfluenceablePlatform").transform.eulerAngles.z, 1);
		Assert.NotEqual(xs[0], xs[1]);
		// The first two x values must differ, so the platform moved, and every recorded x stays
		// between 16 and 19.
		Assert.All(xs, x => Assert.InRange(x, 16f, 19f));
	}

	[Fact]
	public void C8_InvincibleBallPassesSpikes_PlayersOutBySpikesAndStone_BallToALivingPlayer_C10_Tutorial()
	{
		Fresh.Run(typeof(PlayExtrasTests), nameof(KnockoutLevel), Fresh.DataDir());
	}

	static void KnockoutLevel(string dir)
	{
		Start(dir, "knockouts");
		RunTo("enter closes");
		Assert.Equal(Popup.TUTORIAL, MenuControllerParent.currentPopupOpened);
		RunTo("2:");
		Assert.Equal(PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY, LC.ball.powerupType);
		// While the ball is invincible, collisions between the ball's layer and layer 18 are
		// switched off.
		Assert.True(Physics2D.GetIgnoreLayerCollision(LevelScene.BallLayer, 18));
		Assert.Equal("Player2", Holder);
		Assert.Equal(1, TutorialController.GetTimesShowed("Tutorial_5"));
		var deaths = new Dictionary<string, Vector3>();
		// Records where each player died, under the player's parent name; a second death of the
		// same player would overwrite the entry.
		PlayerController.OnDeath += player => deaths[player.transform.parent.name] = player.transform.position;
		RunTo();
		// A SortedSet makes the comparison independent of the order in which the players died.
		Assert.Equal(new[] { "Player3", "Player4" }, new SortedSet<string>(deaths.Keys));
		// the third player fell from the broken platform onto the spikes; the stone hit the fourth on the ground
		Assert.InRange(deaths["Player3"].y, 0f, 1f);
		Assert.InRange(deaths["Player4"].y, -0.1f, 0.1f);
		// Two players remain, and Player2 still holds the ball.
		Assert.Equal(2, LC.GetPlayerNumber());
		Assert.Equal("Player2", Holder);
		Assert.True(LC.currentPlayer.getKeepingBall());
	}

	[Fact]
	public void C8_PlayersOutByHeavyAndRedCard_BallToALivingPlayer_C10_HeavyTutorialHeavyAndRefereeCameras()
	{
		Fresh.Run(typeof(PlayExtrasTests), nameof(HeavyRefereeLevel), Fresh.DataDir());
	}

	static void HeavyRefereeLevel(string dir)
	{
		Start(dir, "heavy-referee");
		RunTo("3:");
		EnemyHeavy heavy = UnityEngine.Object.FindObjectOfType<EnemyHeavy>();
		// At mark 3 the heavy is in the middle of an attack.
		Assert.True(heavy.myAttack.currentlyAttacking);
		RunTo("the heavy got up");
		Assert.Equal(Popup.TUTORIAL, MenuControllerParent.currentPopupOpened);
		// The heavy tutorial opens once the heavy gets up, with the heavy at 2 hit points.
		Assert.Equal(2, (int)heavy.Get("hitPoints"));
		Assert.Equal(1, TutorialController.GetTimesShowed("Tutorial_Heavy"));
		RunTo("the heavy goes on");
		// The heavy camera takes over while the heavy goes on, and the normal camera is back by
		// mark 4.
		Assert.True(CameraOn<HeavyCamera>());
		RunTo("4:");
		Assert.True(CameraOn<NormalCamera>());
		// Player2 is gone, and the ball has passed to Player3.
		Assert.Null(GameObject.Find("Player2"));
		Assert.Equal("Player3", Holder);
		RunTo("the banned player");
		Assert.True(CameraOn<RefereeCamera>());
		// During the ban the referee camera is on, and Player3's animator has gettingBanned set.
		Assert.True(GameObject.Find("Player3/Player/PlayerAnimation").GetComponent<Animator>().GetBool("gettingBanned"));
		RunTo();
		Assert.True(CameraOn<NormalCamera>());
		Assert.Null(GameObject.Find("Player3"));
		Assert.Equal(1, LC.GetPlayerNumber());
		// After the ban only Player1 remains, and it holds the ball.
		Assert.Equal("Player1", Holder);
	}
}
