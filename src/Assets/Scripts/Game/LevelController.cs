/*
 * Runs one soccer level as a per-scene singleton. Awake reads the chapter, level and cup times and
 * sizes the borders. Start gathers the scene objects, picks the two teams and their jerseys, and
 * enters INTRO. Each frame, Update drives StateUpdate, a state machine that walks a shot through
 * IDLE, WAITFORDRAG, DRAG, WAITFORPLAYER, SHOOT and BALLMOVING; SetState records the previous
 * state and EnterState runs one-off effects for GOAL and GAMEOVER. Kills reported through AddKill
 * count toward requiredKills, which Enemy.OnCreate events raise, and reaching it unlocks the goal.
 * Static members go through instance, so they fail before Awake and after OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using CoreFramework;
using System;
using System.Linq;

public class LevelController : MonoBehaviour
{
	/// <summary>
	/// Enemies that report requiredForGoal through Enemy.OnCreate raise this; AddKill compares
	/// killCounter against it, and Update divides by it to fill the player bar.
	/// </summary>
	private int requiredKills = 0;
	/// <summary>
	/// Awake fills this and the three cup times from CupTimeScript for the current chapter and
	/// level; here they are only exposed through properties.
	/// </summary>
	private int maxPlayTime;
	private int cup3Time;
	private int cup2Time;
	private int cup1Time;
	public UnityEngine.Camera GUICamera;
	[SerializeField]
	private float levelSize = 17.78f;
	[SerializeField]
	private float levelHeight = 20.0f;
	[SerializeField]
	public LevelState currentState = LevelState.INTRO;
	private LevelState lastState;
	bool useSecondJersey;
	/// <summary>
	/// Team ids are 1-based (1 to 30 when drawn at random); the jersey table is indexed with the id
	/// minus one.
	/// </summary>
	private int currentEnemyTeam = 1;
	private int currentPlayerTeam = 1;
	private int lastOpponentTeam;
	public bool canResetBall = true;
	public static int enemyHeadTransforms = 0;
	/// <summary>
	/// When true, Start draws a random opponent instead of using GameController.EnemyTeamID.
	/// </summary>
	public static bool shuffleOpponentTeam = false;

    /// <summary>
    /// Every PlayerController in the scene; each player's id equals its index here, and removed
    /// players leave a null slot rather than shifting the array.
    /// </summary>
    PlayerController[] _player;

	/// <summary>
	/// Players not yet removed; unlike _player this list shrinks, so its indices do not match
	/// player ids.
	/// </summary>
	private List<PlayerController> playersAlive;
	private List<MascotAnimationController> mascots;

	/// <summary>
	/// Player ids ordered from least to most recently selected, without duplicates; the last entry
	/// is lastPlayerId, and ResetBall searches from the end for a player still present.
	/// </summary>
	private List<int> lastPlayerHierarchy = new List<int>();

	private int lastPlayerBeforeId = -2;
	/// <summary>
	/// -2 means no player has been selected yet; the first SetCurrentPlayer call with a real id
	/// sets it, and it never changes afterwards.
	/// </summary>
	private int firstPlayer = -2;

	public bool unlockedGoal = false;
	public bool scoredGoal = false;

	//references to level boarders
	private GameObject rightLevelBorder;
	private GameObject leftLevelBorder;
	private GameObject bottomLevelBorder;
	private GameObject tutorialHandInst;

	//ball
	public BallBase ball { get; private set; }
	private Transform g_ballTransform;

	public static Transform ballTransform
	{
		get
		{
			// Caches the ball's transform on first access; this needs instance and ball to be set,
			// so it fails before Start has run.
			if( instance.g_ballTransform == null )
			{
				instance.g_ballTransform = instance.ball.transform;
			}
			return instance.g_ballTransform;
		}
	}

	//keeper
	public Keeper keeper { get; private set; }

	//cam
	public NormalCamera normalCam { get; private set; }

    RadialBar playerBar;
	RadialBar keeperBar;

	private bool gameStarted = false;

	//UI elements
	public ShootIndicator shootIndicator;

	private HUDScore HUDScoreInst;

	private bool shootByAnalogPad;

	/// <summary>
	/// Sets a one-shot flag that the DRAG state treats as a shoot request and then clears.
	/// </summary>
	public void ShootByAnalogPad()
	{
		shootByAnalogPad = true;
	}
	
	private float gameOverTimer = 0.0f;

	private bool dragOnPlayer;

	public bool shootingBlocked = false;

	//level progression
	private int currentPlayerId = 0;
	private int killCounter = 0;
	
	private VSPopup vsPopup;

	private int coinsInCurrentLevel;

	public bool newChapterUnlocked = false;

	/// <summary>
	/// The analog pad is reset whether shooting is allowed or blocked; while blocked, IDLE and DRAG
	/// return early without changing state.
	/// </summary>
	public void SetShootAllowed( bool allowed )
	{
		shootingBlocked = !allowed;
		Singleton<HudAnalogPadRelative>.Instance.ResetPad();
	}
	
	public bool CompareCurrentState(LevelState state)
	{
		return instance.currentState == state;
	}

	bool requestPause;

	/// <summary>
	/// Seconds the GOAL state waits before saving results and opening the finish menu.
	/// </summary>
	float gameEndTimer = 4f;
	
	#region properties:
	public static LevelController instance { get; private set; }

	public bool ScoredGoal
	{
		get { return scoredGoal; }
		private set { scoredGoal = value; }
	}

	public bool GameStarted
	{
		get { return gameStarted; }
		set { gameStarted = value; }
	}
	public List<Referee> referees { get; private set; }
	public List<EnemyHeavy> heavys { get; private set; }
	public List<Enemy> enemies { get; private set; }

	public PlayerController currentPlayer
	{
		get 
		{
			// currentPlayerId is -1 when no player is selected, so this returns null in that case
			// and for any id past the end of the array.
			if( currentPlayerId >= 0 && currentPlayerId < _player.Length )
			{
				return _player[currentPlayerId];
			}
			return null;
        }
	}

	public PlayerController lastPlayer
	{
		get
		{
			// lastPlayerId reads the list's last element, so an empty history throws
			// ArgumentOutOfRangeException at index -1, while an id outside _player throws
			// IndexOutOfRangeException; both fall back to the first player.
			try
			{
				return _player[lastPlayerId];
			}
			catch(IndexOutOfRangeException)
			{
				// fallback (case: player activates a crossbar goal before doing a first kick)
				return _player[0]; 
			}
			catch(ArgumentOutOfRangeException)
			{
				return _player[0];
			}
		}
	}

    public PlayerController[] GetAllPlayers()
    {
        return _player;
    }

	public float LevelWidth { get { return levelSize; } }
	public float LevelHeight { get { return levelHeight; } }
	public GameObject TopLevelBorder {get; private set;}


	public static LevelState CurrentState
	{
		get { return instance.currentState; }
		private set { instance.currentState = value; }
	}

	/// <summary>
	/// True in either of the two end states, GOAL and GAMEOVER.
	/// </summary>
	public static bool gametimeIsOver { get { return instance.currentState == LevelState.GAMEOVER || instance.currentState == LevelState.GOAL; } }

	public LevelState LastState
	{
		get { return lastState; }
		private set { instance.currentState = value; }
	}

	public Vector3 LastMousePos { get; private set; }

	public int EnemyOutfitType
	{
		get { return (currentEnemyTeam); }
		set { currentEnemyTeam = value; }
	}

	public int PlayerOutfitType
	{
		get { return (currentPlayerTeam); }
		set { currentPlayerTeam = value; }
	}

	public int MaxPlayTime {
		get{ return maxPlayTime;}
		set{ maxPlayTime = value;}
	}

	public int Cup1Time {
		get{ return cup1Time;}
		set{ cup1Time = value;}
	}

	public int Cup2Time {
		get{ return cup2Time;}
		set{ cup2Time = value;}
	}

	public int Cup3Time {
		get{ return cup3Time;}
		set{ cup3Time = value;}
	}


	/// <summary>
	/// Most recently selected player id; it throws when no player has been selected yet, which
	/// lastPlayer catches.
	/// </summary>
	private int lastPlayerId
	{
		get
		{
			return lastPlayerHierarchy[lastPlayerHierarchy.Count - 1];
		}
	}

	/// <summary>
	/// Cup totals needed per chapter by index: the GOAL state unlocks chapter i+1 once allCups
	/// reaches unlockBarrier[i]. For example, 45 cups clears indices 0 to 2.
	/// </summary>
	private int[] unlockBarrier = new int[9] {0, 20, 40, 70, 100, 130, 160, 190, 220};
	/// <summary>
	/// Start loads these per-chapter unlock flags, so GOAL announces only the chapters that become
	/// unlocked during this level.
	/// </summary>
	private bool[] unlockedChapter = new bool[9];
	#endregion

	#region Level Management
	void Awake()
	{
		instance = this;

		string levelname = Application.loadedLevelName;
		// Chapter and level come from the scene name's second and fourth underscore-separated
		// parts. For example, A_2_B_5 gives chapter 2 and level 5; a name with fewer parts throws.
		string[] currentLevelSplit = levelname.Split('_');

		// Values already set on GameController win; the scene name is only used when they are 0.
		if(GameController.instance.currentChapter == 0)
		GameController.instance.currentChapter = int.Parse(currentLevelSplit[1]);

		if(GameController.instance.currentLevel == 0)
		GameController.instance.currentLevel = int.Parse(currentLevelSplit[3]);

		MaxPlayTime = CupTimeScript.GetMaxPlayTime(GameController.instance.currentChapter,GameController.instance.currentLevel);
		Cup1Time = CupTimeScript.GetCup1Time(GameController.instance.currentChapter,GameController.instance.currentLevel);
		Cup2Time = CupTimeScript.GetCup2Time(GameController.instance.currentChapter,GameController.instance.currentLevel);
		Cup3Time = CupTimeScript.GetCup3Time(GameController.instance.currentChapter,GameController.instance.currentLevel);

		rightLevelBorder = GameObject.Find("RightLevelBorder").gameObject;
		leftLevelBorder = GameObject.Find("LeftLevelBorder").gameObject;
		TopLevelBorder = GameObject.Find("TopLevelBorder").gameObject;
		bottomLevelBorder = GameObject.Find("BottomLevelBorder").gameObject;

		HUDScoreInst = (GameObject.Find("PanelHUDScore")).GetComponent<HUDScore>();

		normalCam = Camera.main.GetComponent<NormalCamera>();

		// The right border ends up levelSize to the right of the left border, and the top border
		// levelHeight above the bottom one. For example, a left border at x -8 puts the right
		// border at 9.78.
		rightLevelBorder.transform.position = new Vector2(leftLevelBorder.transform.position.x + levelSize, rightLevelBorder.transform.position.y);
		TopLevelBorder.transform.position = new Vector2(TopLevelBorder.transform.position.x, bottomLevelBorder.transform.position.y + levelHeight);

		requiredKills = 0;
		InterstitialController.interstitialCanBeShownInNextLoadingScreen = true;
	}

	/// <summary>
	/// Calls PauseGame when the application resumes (pause is false), so play comes back behind the
	/// pause menu.
	/// </summary>
	void OnApplicationPause ( bool pause )
	{
		if( !pause )
		{
			PauseGame();
		}
	}

	public static void PauseGame()
	{
		// The listed states are left as they are; every other state opens the pause menu.
		switch( instance.currentState )
		{
		case LevelState.INTRO:
		case LevelState.BUYBALL:
		case LevelState.GOAL:
		case LevelState.GAMEOVER:
		case LevelState.PAUSE:
		case LevelState.TUTORIAL:
			break;
		default:
			IngameMenuController.SetMenuState( IngameMenuController.IngameMenuState.PAUSE );
			break;
		}
	}

	void Start()
	{
		GameController.currentGameState = GameState.INGAME;
		GUICamera = GameObject.Find("NGUICamera").gameObject.GetComponent<UnityEngine.Camera>();
		ball = GameObject.FindWithTag("Ball").GetComponent<BallBase>();
		shootIndicator = GameObject.Find("ShootIndicator").GetComponent<ShootIndicator>();
		keeper = GameObject.FindGameObjectWithTag("Keeper").GetComponent<Keeper>();

		playerBar = GameObject.Find( "Radial Bar" ).GetComponent<RadialBar>();
		keeperBar = GameObject.Find("Radial Bar Keeper").GetComponent<RadialBar>();

        // The index order of this array becomes each player's id in the loop below.
        _player = FindObjectsOfType<PlayerController>();

		vsPopup = GameObject.Find("VSPopup").GetComponent<VSPopup>();

		playersAlive = new List<PlayerController>();
		playersAlive.AddRange( _player );

		mascots = new List<MascotAnimationController>();
		mascots.AddRange( FindObjectsOfType<MascotAnimationController>() );

		referees = new List<Referee>();
		referees.AddRange( FindObjectsOfType<Referee>() );

		enemies = new List<Enemy>();
		enemies.AddRange( FindObjectsOfType<Enemy>() );

		// Keepers, referees and mascots are also found as Enemy; they are dropped so that enemies
		// holds only ordinary opponents, which AddKill and UpdateReceivers work with.
		List<Enemy> tempEnemies = new List<Enemy>();
		for (var i = 0; i < enemies.Count; i++)
		{
			if (!(enemies[i] is Keeper) 
			    && !(enemies[i] is Referee)
			    && !(enemies[i] is Mascot))
			{
				tempEnemies.Add(enemies[i]);
			}
		}
		enemies = tempEnemies;

		for (int i = 0; i < _player.Length; i++)
		{
			if (_player[i] != null)
            {
                _player[i].SetPlayerId(i);
            }
		}

		keeperBar.target = keeper.transform;

		// unlockedChapter[i] holds the status of chapter i+1.
		for( int i = 0; i < unlockedChapter.Length; i++ )
		{
			unlockedChapter[i] = GameController.instance.CheckChapterUnlockStatus( i + 1 );
		}

		InputController.ResetGamePadPosition();

		// CUSTOMIZATION magic
		bool avoidMirror = false;
		// A team of 0 is replaced by a random team on each pass of the loop below.
		currentPlayerTeam = GameController.instance.currentTeam;
		
		if( currentPlayerTeam == 0 )
		{
			avoidMirror = true;
		}

		// Repeats until the teams differ. If shuffling is on, or the stored enemy team equals the
		// player's, a new enemy team in 1..30 is drawn and saved to GameController. For example,
		// player 5 with stored enemy 5 keeps drawing until a value other than 5 comes up.
		do 
		{
			if( LevelController.shuffleOpponentTeam || GameController.instance.EnemyTeamID == currentPlayerTeam )
			{
				currentEnemyTeam = UnityEngine.Random.Range( 1, 31 );
				GameController.instance.EnemyTeamID = currentEnemyTeam;
			}
			else
			{
				currentEnemyTeam = GameController.instance.EnemyTeamID;
			}

			if( avoidMirror )
			{
				currentPlayerTeam = UnityEngine.Random.Range( 1, 31 );
			}
		}
		while( currentEnemyTeam == currentPlayerTeam );

        // TrikotTable is read with the player's team as row when the player wears the default kit,
        // and with the enemy's team as row for the second kit. A true entry puts the enemy in the
        // kit the player is not wearing; false puts it in the same kit.
        switch (Singleton<CustomizationController>.Instance.myTeamOutfit)
        {
         case CustomizationController.Outfit.DEFAULT:
                useSecondJersey = Singleton<CustomizationController>.Instance.TrikotTable.GetValue(currentPlayerTeam - 1, currentEnemyTeam - 1);

                if (useSecondJersey)
                {
                    Singleton<CustomizationController>.Instance.SetEnemyTeamOutfit(CustomizationController.Outfit.SECOND);
                }
                else
                {
                    Singleton<CustomizationController>.Instance.SetEnemyTeamOutfit(CustomizationController.Outfit.DEFAULT);
                }
        		break;
        	case CustomizationController.Outfit.SECOND:
                useSecondJersey = Singleton<CustomizationController>.Instance.TrikotTable.GetValue(currentEnemyTeam - 1, currentPlayerTeam - 1);

                if ( useSecondJersey )
                {
                    Singleton<CustomizationController>.Instance.SetEnemyTeamOutfit(CustomizationController.Outfit.DEFAULT);
                }
                else
                {
                    Singleton<CustomizationController>.Instance.SetEnemyTeamOutfit(CustomizationController.Outfit.SECOND);
                }
        		break;
        }


		SoccerUtilities.AnalyticsLogJerseyUsedEvent(Singleton<CustomizationController>.Instance.myTeamOutfit);

		Singleton<CustomizationController>.Instance.ApplyAppeareanceToAllPlayers( currentPlayerTeam, currentEnemyTeam, false );

		HUDScoreInst.RefreshTeams( currentPlayerTeam, currentEnemyTeam );

		// Sets the player bar target and the arrows before the first shot; enemies and
		// playersAlive must be filled above before this runs.
		UpdateReceivers(false);

        GetComponent<CloudGenerator>().GenerateClouds();

        // Enemies that announce themselves after this subscription add to requiredKills through
        // RegisterPlayer.
        Enemy.OnCreate += RegisterPlayer;

		Fade.FadeOut(0.0001f);
		Fade.SetValue (1f);

		Enemy.enemysKilledOneShot = 0;

		// FadeIn is called by name through Invoke half a second later, so renaming that method
		// breaks the call without a compile error.
		Invoke( "FadeIn", 0.5f );
		
		SetState(LevelState.INTRO);
	}

	void FadeIn()
	{
		Fade.FadeIn (0.3f);
	}
	#endregion

	#region Update, Key checks, Teleportation
	void Update()
	{
		//testing
		if (Input.GetKeyDown(KeyCode.A))
		{
			// Reapplies the sound and music mute settings to indices 0 and 1.
			Audio.Mute( !GameController.instance.soundEnabled, 0 );
			Audio.Mute( !GameController.instance.musicEnabled, 1 );
		}

		if (Input.GetKeyDown(KeyCode.B))
		{
			Audio.MuteAll( true );
		}

		StateUpdate();
		
		// Fills the bar with the share of required kills done; for example, 3 of 4 gives 75.
		playerBar.SetPercentage( ( float )killCounter / ( float )requiredKills * 100.0f );

		// The timer display is not refreshed while paused.
		if( instance.currentState != LevelState.PAUSE )
		{
			HUDScoreInst.RefreshTime();
		}
	}
	#endregion

	public void RegisterPlayer(bool requiredForGoal)
	{
		if (requiredForGoal)
		{
			requiredKills++;
		}
	}

	public void UpdateReceivers( bool disableAll = false )
	{
		// The bar follows the selected player; it is not retargeted while no player is selected
		// (-1).
		if( playerBar != null && currentPlayerId != -1 )
		{
			playerBar.target = currentPlayer.transform;
		}

		for( int i = 0; i < enemies.Count; i++ )
		{
			enemies[i].UpdateArrowStatus( disableAll );
		}

		// The selected player always gets true; every other player and every enemy gets
		// disableAll.
		for( int i = 0; i < playersAlive.Count; i++ )
		{
			if( playersAlive[i].playerId == currentPlayerId )
			{
				playersAlive[i].UpdateArrowStatus( true );
			}
			else
			{
				playersAlive[i].UpdateArrowStatus( disableAll );
			}
		}
	}

	public void SetCurrentPlayer( int playerId )
	{
		if( playerId != -1 && firstPlayer == -2 )
		{
			firstPlayer = playerId;
		}

		// Moves the id to the end of the history, so [0, 2, 1] with 2 selected becomes [0, 1, 2];
		// -1 clears the selection but leaves the history unchanged.
		if( playerId != -1 )
		{
			if( lastPlayerHierarchy.Contains( playerId ) )
			{
				lastPlayerHierarchy.Remove( playerId );
			}
			lastPlayerHierarchy.Add( playerId );
		}
		
		currentPlayerId = playerId;

		UpdateReceivers();

		playerBar.Show();
	}

	public int GetPlayerNumber()
	{
		return playersAlive.Count;
	}

	public int GetCoinsCurrentLevel()
	{
		return coinsInCurrentLevel;
	}

	public void SetCoinsCurrentLevel(int coins)
	{
		coinsInCurrentLevel = coins;
	}
	public int GetCurrentPlayer()
	{
		return currentPlayerId;
	}

	public int GetFirstPlayerID()
	{
		return firstPlayer;
	}

	public int GetLastPlayerID()
	{
		return lastPlayerId;
	}

	public int GetRequiredKills()
	{
		return requiredKills;
	}

	public int GetKillCounter()
	{
		return killCounter;
	}

	public bool GetGoalUnlocked()
	{
		return unlockedGoal;
	}

	public void AddKill(Enemy enemy)
	{
		// The bonus is looked up by enemy type and doubled for non-mascots while a TIME ball is in
		// play; for example, a bonus of 3 becomes 6.
		var time = Enemy.timeBonus[(int)enemy.enemyType];
		if (enemy.enemyType != EnemyType.MASCOT && ball.ballType == BallType.TIME)
		{
			time = time * 2;
		}
		LevelInformation.instance.AddToGameTime(time);

		// Keepers and referees are filtered out of enemies in Start, so their absence from the
		// list is not logged.
		if (enemies.Contains(enemy))
		{
			enemies.Remove(enemy);
		}
		else if (!(enemy is Keeper) && !(enemy is Referee))
		{
			Debug.LogError("An enemy was destroyed, which was not referenced in the enemy List.");
		}

		// Keeper kills still add time but do not count toward requiredKills.
		if( !( enemy is Keeper ) )
		{
			killCounter++;
		}

		// The ball is set burning only on the kill that makes killCounter equal requiredKills, not
		// on later kills.
		if( killCounter >= requiredKills && requiredKills - killCounter == 0 )
		{
			ball.SetBallBurning();
		}

		// Unlocks the goal once; later kills leave the flag and the keeper alone. With
		// requiredKills at 0, any kill unlocks it.
		if( killCounter >= requiredKills && unlockedGoal == false )
		{
			unlockedGoal = true;
			if( keeper != null )
			{
				keeper.UnlockGoal();
			}
		}
	}

	public void DragOnPlayer(int playerID)
    {
        // Counts only when the dragged player is the selected one; IDLE then uses the flag to
        // start aiming.
        if (currentPlayerId == playerID)
        {
			dragOnPlayer = true;
		}
	}

	/// <summary>
	/// Also clears the player's slot in _player, so ResetBall skips that id when searching the
	/// history.
	/// </summary>
	public void RemovePlayerFromList(int playerId)
	{
		//find Player with playerID and remove from List
		for (int i = 0; i < playersAlive.Count; i++)
		{
			if (playersAlive[i].GetPlayerId() == playerId)
			{
				playersAlive.RemoveAt(i);
				_player[playerId] = null;
				break;
			}
		}
    }

    public void RemoveRefereeFromList(Referee _referee)
    {
        referees.Remove(_referee);
    }

	public void AddCoin()
	{
		if (coinsInCurrentLevel <= Int32.MaxValue)
		{
			coinsInCurrentLevel++;
		}
	}

	/// <summary>
	/// Clearing instance makes static members fail until the next level's Awake sets it again.
	/// </summary>
	void OnDestroy()
	{
		GameController.SaveAchievementsToSaveGame();

		//when destroying gameobject, make instance null
		instance = null;
	}

	public static void SetLastState()
	{
		SetState(instance.lastState);
	}

	public static void SetState(LevelState state)
	{
		// GOAL is final: once it is entered, every later SetState call is ignored, including
		// PAUSE.
		if (instance.currentState == LevelState.GOAL)
        {
            return;
        }

		// Time stops on entering PAUSE and resumes on any change out of PAUSE.
		if( state == LevelState.PAUSE )
		{
			SoccerUtilities.StopTime();
		}
		else if( instance.currentState == LevelState.PAUSE )
		{
			SoccerUtilities.ResumeTime();
		}
        
		// Leaving INTRO for BUYBALL skips the versus popup.
		if (instance.currentState == LevelState.INTRO && state == LevelState.BUYBALL && instance.vsPopup != null)
        {
            instance.vsPopup.Skip();
        }
        
		// lastState changes only on a real transition, so setting the same state twice keeps the
		// older lastState for SetLastState; EnterState still runs again.
		if (state != instance.currentState)
		{
			instance.lastState = instance.currentState;
		}
		instance.currentState = state;
		instance.EnterState(state);
	}

	/// <summary>
	/// One-off effects on entering an end state; no other state needs entry work here.
	/// </summary>
	void EnterState(LevelState state)
	{
		switch (state)
		{
            case LevelState.GAMEOVER:
				for (int i = 0; i < playersAlive.Count; i++)
				{
                    playersAlive[i].GetAnimation().Depression();
				}
				
				shootIndicator.IsVisible = false;
			    playerBar.Hide();

				UpdateReceivers(true);
				break;

            case LevelState.GOAL:
				scoredGoal = true;
				
				shootIndicator.IsVisible = false;
				
                // Stops whatever animation the last kicker is playing before all players start
                // celebrating.
                if (lastPlayer != null)
				{
                    lastPlayer.GetAnimation().AbortAnimation();
				}

				for (int i = 0; i < playersAlive.Count; i++)
				{
                    playersAlive[i].GetAnimation().Celebrate();
				}
					
				for (int i = 0; i < mascots.Count; i++)
				{
					if ( mascots[i] != null )
					{
						mascots[i].Celebrate();
					}
				}

				UpdateReceivers(true);
				break;
		}
	}
	void StateUpdate()
	{
		switch (instance.currentState)
		{
            case LevelState.TUTORIAL:
                break;

            case LevelState.INTRO:
                break;

            case LevelState.IDLE:
				// IDLE waits for a start signal: a drag on a standing selected player, or any
				// frame while a gamepad or MOUSE_RELATIVE control is active, both of which move on
				// in the same frame.
				shootIndicator.IsVisible = false;
                if ((currentPlayer != null && dragOnPlayer && !currentPlayer.CheckFalling())
				    || InputController.useGamepad
				    || InputController.CompareControlState( ControlState.MOUSE_RELATIVE )
				    )
				{
					// Blocked shooting returns before dragOnPlayer is cleared, so a pending drag
					// request is still there once shooting is allowed again.
					if( shootingBlocked )
					{
						return;
					}

					dragOnPlayer = false;
					UpdateReceivers();
					playerBar.Show();
					SetState(LevelState.WAITFORDRAG);
				}
				break;

            // Stays here while the player is falling; otherwise it lasts one frame, showing the
            // indicator and starting the run before DRAG.
            case LevelState.WAITFORDRAG:
                if (currentPlayer.CheckFalling())
				{
				 	return;
				}
				shootIndicator.IsVisible = true;
                currentPlayer.GetAnimation().StartMoving();
				UpdateReceivers();
				SetState(LevelState.DRAG);
				break;

            case LevelState.DRAG:
                // A fall while aiming hides the indicator and returns to WAITFORDRAG, which waits
                // until the player is standing.
                if (currentPlayer.CheckFalling())
				{
					shootIndicator.IsVisible = false;
					SetState( LevelState.WAITFORDRAG );
				 	return;
				}
				
				if( shootingBlocked )
				{
					return;
				}
				shootIndicator.IsVisible = true;
				
                // Shot triggers are an analog pad request, the gamepad shoot button, releasing a
                // touch in DIRECT mode without a gamepad, or pressing in MOUSE_RELATIVE mode
                // outside GUI buttons.
                if ( shootByAnalogPad
				    || InputController.GamepadShootButton
				    || (InputController.TouchUp(0) && InputController.CompareControlState( ControlState.DIRECT ) && !InputController.useGamepad)
				    || (InputController.CompareControlState( ControlState.MOUSE_RELATIVE ) && InputController.TouchDown(0) && !InputController.mouseOverlapsWithGuiButton ) )
				{
					shootByAnalogPad = false;
				    // A blocked shot, or an indicator that does not report more than one, abandons
				    // the shot and returns to IDLE with the drag flag cleared.
				    if( shootingBlocked || !shootIndicator.GetIndicatorMoreThanOne() )
					{
						shootIndicator.IsVisible = false;
						UpdateReceivers();
						dragOnPlayer = false;
						SetState(LevelState.IDLE);
						return;
					}

					ball.SetParticleSystems(true);

					// Stores the aim point for SHOOT: in DIRECT touch mode it is the touch's
					// screen position converted to world space; otherwise it is the pad position.
					if( InputController.CompareControlState( ControlState.DIRECT ) && !InputController.useGamepad )							 
					{
						Vector3 movementPos = InputController.TouchPosition( 0 );									
						LastMousePos = SoccerUtilities.ScreenToWorldPoint2D( movementPos, false );
					}
					else
					{
						LastMousePos = InputController.IngamePadPosition;
					}

                    currentPlayer.GetAnimation().StartShooting();
					if( !InputController.useGamepad )
					{
						normalCam.ResetScrollingTimer();
					}

					// A DECEPTION ball gets its circle collider enabled only if the shooter is
					// standing.
					if( ball != null && ball.transform.GetComponent<BallBase>().ballType == BallType.DECEPTION )
                    {
                        if( !currentPlayer.CheckFalling() )
                        {
                            ball.transform.GetComponent<CircleCollider2D>().enabled = true;
                        }
                    }

					SetState(LevelState.WAITFORPLAYER);
					shootIndicator.IsVisible = false;
					playerBar.Hide();
				}
				break;

            case LevelState.WAITFORPLAYER:
                if (currentPlayer.CheckFalling())
				{
					SetState( LevelState.IDLE );
					return;
				}

				// Calls startShoot every frame until animationDone is set; a fall cancels back to
				// IDLE.
				currentPlayer.GetAnimation().startShoot();
				
                if( currentPlayer.GetAnimation().animationDone )
				{
					SetState(LevelState.SHOOT);
				}
				break;

            // SHOOT lasts a single frame: it launches the ball at LastMousePos and moves straight
            // on to BALLMOVING.
            case LevelState.SHOOT:
				ball.Shoot(LastMousePos);
				if (!gameStarted)
				{
					gameStarted = true;
				}
				
				// Falls back to the last selected id so the animation reset and ResetAfterShot
				// below have a player to act on.
				if (currentPlayerId == -1)
				{
					currentPlayerId = instance.lastPlayerId;
					Debug.LogError("There was an issue with detecting the current player. New current player: " + currentPlayerId);
				}
				
                currentPlayer.GetAnimation().ResetAnimationDone();
                currentPlayer.ResetAfterShot();

			    playerBar.Hide();

				UpdateReceivers();
				
				if( InputController.useAnalogPad )
				{
					InputController.ResetGamePadPosition();
				}
				
				SetState(LevelState.BALLMOVING);
				break;

            case LevelState.BALLMOVING:
                // The keeper bar mirrors the player bar's fill while the ball is moving.
                keeperBar.SetPercentage( playerBar.GetPercentage() );

				shootIndicator.IsVisible = false;

				// On devices with a gyroscope, a grounded ball moving slower than 1 unit per
				// second horizontally gets a tilt nudge, clamped to 0.25 either way each frame.
				if( SystemInfo.supportsGyroscope && ball.isGrounded )
				{
					if( ball.GetComponent<Rigidbody2D>().velocity.x > -1f )
					{
						if( ball.GetComponent<Rigidbody2D>().velocity.x < 1f )
						{
							Input.gyro.enabled = true;
							ball.GetComponent<Rigidbody2D>().velocity += new Vector2( Mathf.Clamp( Input.acceleration.x * (Mathf.Abs( Input.gyro.userAcceleration.x ) + Mathf.Abs( Input.gyro.userAcceleration.y )), -0.25f, 0.25f), 0f );
						}
					}
				}

				// A reset puts the ball back at the last player and, through DragOnPlayer, sets
				// the drag flag again so IDLE can start aiming at once.
				if( InputController.GamepadBallResetButton ||
				   ( InputController.CompareControlState( ControlState.MOUSE_RELATIVE ) && InputController.TouchDown( 0 ) && !InputController.mouseOverlapsWithGuiButton )
				  )
				{
					ball.BallFX();
					InputController.ResetGamePadPosition();
					ResetBall ();
					DragOnPlayer( GetCurrentPlayer() );
				}

				playerBar.Hide();
			break;

            case LevelState.GOAL:

                // Counts down from 4 seconds of frame time; after that, the block below runs on
                // each frame while the menu state is not FINISH.
                gameEndTimer -= Time.deltaTime;

                if (gameEndTimer <= 0f && IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.FINISH)
                {
				    // A level time greater than the saved one counts as a record: the level, cups
				    // and time are saved, and chapters whose cup barrier allCups now meets are
				    // unlocked, each announced separately.
				    if( LevelInformation.instance.GetCurrentGametimeAsFloat() > GameController.instance.GetTime( GameController.instance.currentChapter, GameController.instance.currentLevel ) )
				    {
					    GameController.instance.SaveLevel( GameController.instance.currentChapter, GameController.instance.currentLevel, LevelInformation.instance.GetCurrentCups(), LevelInformation.instance.GetCurrentGametimeAsFloat() );
						int allCups = GameController.instance.allCups;
						for( int i = 0; i < unlockedChapter.Length; i++ )
						{
							// Only indices below maxChapters are considered, and unlockedChapter
							// keeps each chapter from being unlocked twice during this level.
							if( unlockedChapter[i] == false && allCups >= unlockBarrier[i] && i < GameController.instance.maxChapters )
							{
								unlockedChapter[i] = true;
								newChapterUnlocked = true;
								GameController.instance.unlockingChapter = i + 1;
								GameController.instance.UnlockLevel( i + 1, 1, true );
								IngameMenuController.instance.StartNewChapterIn();
							}
						}
					    IngameMenuController.instance.StartNewRecordIn();
				    }

				    //unlock levels
				    GameController.instance.UnlockNextLevel();
				    GameController.instance.UpdateScoresInChapterX( GameController.instance.currentChapter, false );

				    // submit score to googleapi
				    HighscoreController.ReportHighscoreAndroid( GameController.instance.currentChapter );

                    if ( IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.FINISH )
                    {
                        //updating achievements
                        if (GameController.instance.currentLevel == 10)
                        {
                            // Finishing level 10 advances the achievement for the current chapter,
                            // for chapters 1 to 10.
                            switch( GameController.instance.currentChapter )
                            {
                            case 1: GameController.UpdateLocalAchievementProgress("newcomer", 1);break;
                            case 2: GameController.UpdateLocalAchievementProgress("hobbykicker", 1);break;
                            case 3: GameController.UpdateLocalAchievementProgress("amateurfootballer", 1);break;
                            case 4: GameController.UpdateLocalAchievementProgress("prosoccerplayer", 1);break;
                            case 5: GameController.UpdateLocalAchievementProgress("soccermaster", 1);break;
                            case 6: GameController.UpdateLocalAchievementProgress("soccerchampion", 1);break;
                            case 7: GameController.UpdateLocalAchievementProgress("soccercelebrity", 1);break;
                            case 8: GameController.UpdateLocalAchievementProgress("socceridol", 1);break;
                            case 9: GameController.UpdateLocalAchievementProgress("soccerking", 1);break;
                            case 10: GameController.UpdateLocalAchievementProgress("soccergod", 1);break;
                            }
                            
                        }

						// logic for new achievements
						int cupsInWorld = 0;
						string universeName = null;
						// Sums the cups of levels 1 to 10 of the current chapter and reports that
						// total directly to the chapter's achievement.
						for (int i = 1; i <= 10; i++)
						{
							cupsInWorld += GameController.instance.GetCups( GameController.instance.currentChapter, i );
						}

						switch( GameController.instance.currentChapter )
						{
						case 1: universeName = "neat";break;
						case 2: universeName = "nice";break;
						case 3:	universeName = "great";break;
						case 4:	universeName = "awesome";break;
						case 5: universeName = "super";break;
						case 6: universeName = "wow";break;
						case 7: universeName = "impressive";break;
						case 8: universeName = "sensational";break;
						case 9: universeName = "heroic";break;
						case 10:universeName = "epic";break;
						}

						GameController.UpdateLocalAchievementProgressDirect( universeName, cupsInWorld );

						AchievementsController.instance.UpdateWorldAndUniverseChampion( GameController.instance.allCups );

						GameController.UpdateLocalAchievementProgress( "topscorer", 1f );
                        //saving
						InputController.ResetGamePadPosition();
                        IngameMenuController.SetMenuState( IngameMenuController.IngameMenuState.FINISH );
                        GameController.SaveAchievementsToSaveGame();
                    }
                }
                break;

            case LevelState.GAMEOVER:
                break;

            case LevelState.PAUSE:
                shootIndicator.IsVisible = false;
                break;
		}
	}

	public void ResetBall()
	{

		Debug.Log("BallReset");
        ball.wasSpiked = false;
		ball.SetParticleSystems(false);
		
		// Finds the most recently selected player still present in _player, falling back to
		// firstPlayer when none remains.
		int lastPlayerTmp = -2;
		
		for (int i = lastPlayerHierarchy.Count - 1; i >= 0; i--)
		{
			if (_player[lastPlayerHierarchy[i]] != null)
            {
                lastPlayerTmp = lastPlayerHierarchy[i];
                break;
            }
		}
		
		if (lastPlayerTmp == -2)
		{
			lastPlayerTmp = firstPlayer;
		}

        shootIndicator.IsVisible = false;
		ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

		Vector3 playerPos = _player[lastPlayerTmp].transform.position;
		// Puts the ball 0.1 from the player on the side it was on; for example, a player at x 3
		// and a ball at 1 gives 2.9. Mathf.Sign returns 1 for zero, so an equal x puts the ball on
		// the left.
		if (Mathf.Sign(playerPos.x - ball.transform.position.x) == 1f)
        {
            ball.transform.position = new Vector3(playerPos.x - 0.1f, playerPos.y, playerPos.z);
        }
		else
        {
            ball.transform.position = new Vector3(playerPos.x + 0.1f, playerPos.y, playerPos.z);
        }

        ball.BallFX();
        // Recentres the child named BallSprite on the ball.
        ball.transform.FindChild("BallSprite").transform.localPosition = Vector3.zero;
        ball.ResetSpikedBall();
        // The player takes the ball and the state returns to IDLE for the next shot.
        _player[lastPlayerTmp].TakeBall(ball.gameObject);
        SetState(LevelState.IDLE);
	}

	public void loadLeaderboardPlayerScore()
	{}

}
