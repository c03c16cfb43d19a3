/*
 * Drives the in-game menus of a level as a small state machine over IngameMenuState. The static
 * SetMenuState records the previous state and shows or hides the pause, extra-time, finish and
 * lost panels with their tweened animations. It also adjusts HUD visibility, stops or resumes time
 * and, on finish or loss, banks the level's coins. Awake publishes the component as the static
 * instance that every static member reads, and Start resolves panels and buttons by child name, so
 * both must run before any static call. MenuRoomStateUpdate turns gamepad and keyboard input into
 * state changes, while Update advances a single pending callback that fires when a menu animation
 * ends.
 */
using UnityEngine;
using System.Collections;					
using System.Collections.Generic;
using galrerel;																
using miberen;
using UISystem;


public class IngameMenuController : MenuControllerParent
{
    /// <summary>
    /// Set in Awake; every static member below dereferences it, so calling them before Awake has
    /// run throws a NullReferenceException.
    /// </summary>
    public static IngameMenuController instance;

    /// <summary>
    /// NONE is the plain gameplay state with no menu panel open; it is the only state in which
    /// hudVisible_general is true.
    /// </summary>
    public enum IngameMenuState
    {
        INTRO=0,
        NONE,
        PAUSE,
        FINISH,
        LOST,
		EXTRATIME,
        OUTRO,
    }

	/// <summary>
	/// Parameterless callback type used by FadeOutAndCallMethod and DelayedMethodCall.
	/// </summary>
	public delegate void Func();
	[SerializeField]private IngameMenuState currentMenuState ;
    /// <summary>
    /// State held before the latest SetMenuState change; the NONE branch uses it to tell a closing
    /// pause menu apart from other returns to gameplay.
    /// </summary>
    private IngameMenuState lastMenuState;

    [SerializeField]
    private AudioClip normalCup;
    [SerializeField]
    private AudioClip finalCup;
    [SerializeField]
    private AudioClip newRedcordStamp;
    [SerializeField]
    private AudioClip newChapterSound;
    [SerializeField]
    private ExtraTimeController extraTimeController;

    private GameObject PauseMenuPanel;
    private GameObject ExtraTimePanel;
    private GameObject FinishPanel;
    private GameObject LostPanel;
    
    private GameObject panelVsPopup;
    private GameObject TutorialPopup;
    
    private BallSelection vsPopupBallSelection;

    public ScrollSelection highscorePanelScrollSelection { get; private set; }

    /// <summary>
    /// True in INTRO, NONE and EXTRATIME, false otherwise; SetMenuState reads it after switching
    /// the state, so entering PAUSE passes false.
    /// </summary>
    public static bool hudVisible_purchasePlusButton
    {
        get
        {
            switch (instance.currentMenuState)
            {
                case IngameMenuState.INTRO:
                case IngameMenuState.NONE:
                case IngameMenuState.EXTRATIME:
                    return true;
                default:
                    return false;
            }
        }
    }

    public static bool hudVisible_general
    {
        get { return instance.currentMenuState == IngameMenuState.NONE; }
    }

    /// <summary>
    /// Returns false while PAUSE, FINISH, LOST or EXTRATIME is current and true in INTRO, NONE and
    /// OUTRO.
    /// </summary>
    public static bool shouldStopTime
    {
        get
        {
            switch (instance.currentMenuState)
            {
                case IngameMenuState.PAUSE:
                case IngameMenuState.FINISH:
                case IngameMenuState.LOST:
                case IngameMenuState.EXTRATIME:
                    return false;
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// Sizes match the button counts assigned in Start; SetButtonsState walks the whole array, so
    /// an unfilled slot would throw.
    /// </summary>
    private ButtonBase[] buttonsPauseMenu = new ButtonBase[5];
    private ButtonBase[] buttonsFinishMenu = new ButtonBase[4];
    private ButtonBase[] buttonsLost = new ButtonBase[4];
    private ButtonBase[] buttonsExtraTime = new ButtonBase[1];
    private ButtonBase[] buttonsVsPopup = new ButtonBase[6];

    private bool levelLostEnabled = false;

    [SerializeField]
    private MenuAnimation menuAnimation_Pause;
	[SerializeField]
	private MenuAnimation menuAnimation_ExtraTime;
    [SerializeField]
    private MenuAnimation menuAnimation_LevelLost;
    [SerializeField]
    private MenuAnimation menuAnimation_LevelFinished;

	/// <summary>
	/// One-slot timer for the callback passed to StartMenuAnimation: scheduling a second callback
	/// before the first fires overwrites it, and the first never runs.
	/// </summary>
	EventDelegate updateDelegate_call;
	float updateDelegate_time;
	float updateDelegate_timer;
	bool updateDelegate_isRunning;
	
    [SerializeField]
    GameObject newRecord;
    [SerializeField]
    GameObject newChapter;

    /// <summary>
    /// Registers this component both as the static instance and as the base class's current
    /// controller.
    /// </summary>
    void Awake()
    {
        instance = this;

        MenuControllerParent.currentMenuController = this;
    }

    public void StartNewRecordIn()
    {
        newRecord.SetActive(true);
    }

    public void StartNewChapterIn()
    {
        newChapter.SetActive(true);
    }

	/********
	 * ANIMATIONS
	 * ******/

	void StartMenuAnimation(MenuAnimation menuAnimation, bool reversed=false, EventDelegate del=null)
	{
		// Plays every tween entry forward, or in reverse with mirrored delays, and optionally
		// schedules del for when the longest entry ends. Example: entry A starts at 0 and lasts
		// 0.3, entry B starts at 0.2 and lasts 0.4, so endTime is 0.6. Reversed, A waits
		// 0.6-0-0.3=0.3 and B waits 0.6-0.2-0.4=0, so B rewinds first and both finish at 0.6. Each
		// entry is also shifted by menuAnimation.startDelay.
		List<MenuAnimation.MenuAnimationStruct> list = menuAnimation.GetAnimation();
		
		float delay = 0.0f;
		float endTime = 0;
		
		// First pass finds the latest finishing time among the entries that will play; entries
		// excluded from the downward animation are left out when reversed. An empty list leaves
		// endTime at 0.
		for(int i=0;i<list.Count;i++)
		{
			if(reversed && list[i].excludeFromAnimationDown)
				continue;
			
			if(list[i].duration + list[i].startDelay > endTime)
				endTime = list[i].duration + list[i].startDelay;
		}
		
		delay = endTime;
		
		for(int i=0;i<list.Count;i++)
		{
			// Excluded entries are not touched at all when reversed, so they keep whatever state
			// they were left in.
			if( (reversed && list[i].excludeFromAnimationDown) == false )
			{
				list[i].tps.duration = list[i].duration;	
				
				// Entries flagged keepDelayAndDuration keep their forward delay even when
				// reversed, instead of the mirrored one.
				if( reversed == false || list[i].keepDelayAndDuration )
				{
					list[i].tps.delay = list[i].startDelay + menuAnimation.startDelay;
				}
				else
				{
					list[i].tps.delay = delay - list[i].startDelay - list[i].duration + menuAnimation.startDelay;
				}
				
				list[i].tps.enabled = true;

                if (reversed == false)
                {
                    list[i].tps.PlayForward();
                }
                else
                {
                    list[i].tps.PlayReverse();
                }

				// ResetToBeginning follows the play call, so the direction is already set when the
				// tween is rewound to its start.
				list[i].tps.ResetToBeginning();
			}
		}
		
		// The wait is endTime alone and does not add menuAnimation.startDelay; with an empty list
		// the callback fires on the next Update.
		if(del != null)
			CallEventDelegateAfterAnimationFinished(del, endTime);
	}
	
	/// <summary>
	/// Arms the one-slot timer that UpdateEventDelegateCall advances, replacing any callback still
	/// pending.
	/// </summary>
	void CallEventDelegateAfterAnimationFinished(EventDelegate del, float animationDuration)
	{
		updateDelegate_call = del;
		updateDelegate_time = animationDuration;
		updateDelegate_timer = 0;
		updateDelegate_isRunning = true;
	}
	
	/// <summary>
	/// Called once per frame from Update; it counts unscaled time, so the wait is independent of
	/// Time.timeScale.
	/// </summary>
	void UpdateEventDelegateCall()
	{
		if(updateDelegate_isRunning)
		{
			updateDelegate_timer += Time.unscaledDeltaTime;
			
			if(updateDelegate_timer >= updateDelegate_time)
			{
				// The flag is cleared before executing, so a callback that schedules another
				// animation callback is not cancelled right after.
				updateDelegate_isRunning = false;
				updateDelegate_call.Execute();
			}
		}
	}
	
	
    /// <summary>
    /// Resolves all panels and buttons by fixed child paths. If any of these objects is renamed in
    /// the scene, FindChild returns null and the following .gameObject or GetComponent access
    /// throws.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        currentMenuState = IngameMenuState.INTRO;
        lastMenuState = IngameMenuState.INTRO;

        PauseMenuPanel = (transform.FindChild("PauseMenuPanel")).gameObject;
		ExtraTimePanel = (transform.FindChild("ExtraTimePanel")).gameObject;
        FinishPanel = (transform.FindChild("LevelFinishPanel")).gameObject;
        LostPanel = (transform.FindChild("LevelLostPanel")).gameObject;
        
        // The VS popup is looked up under the parent transform, not under this object.
        panelVsPopup = (transform.parent.FindChild("VSPopup")).gameObject;

        vsPopupBallSelection = (panelVsPopup.transform.FindChild("BallSelection")).GetComponent<BallSelection>();

        highscorePanelScrollSelection = GetPopupInstance(MenuControllerParent.MenuPopup.HIGHSCORE).transform.FindChild("HighscorePanel/HighscoreScrollHolder").GetComponent<ScrollSelection>();

        //find Tutorial
        if (GameObject.Find("Tutorial") != null)
        {
            // Only scenes containing an object named Tutorial get a TutorialPopup; elsewhere it
            // stays null, which MenuRoomStateUpdate checks before reading it.
            TutorialPopup = FindObjectOfType<TutorialController>().tutorialPopup.gameObject;
        }

        usingKeyboard = GameController.instance.usingKeyboardToControlMenu;

        AnalyticsManager.Instance.EnterView("Ingame", "MyAnalytics");

        //kindly provided Button references; please keep the order in mind
        buttonsPauseMenu[0] = PauseMenuPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();
        buttonsPauseMenu[1] = PauseMenuPanel.transform.FindChild("ButtonMainMenu").GetComponent<ButtonBase>();
        buttonsPauseMenu[2] = PauseMenuPanel.transform.FindChild("ButtonOptions").GetComponent<ButtonBase>();
        buttonsPauseMenu[3] = PauseMenuPanel.transform.FindChild("ButtonRestart").GetComponent<ButtonBase>();
        buttonsPauseMenu[4] = PauseMenuPanel.transform.FindChild("ButtonPlay").GetComponent<ButtonBase>();

        buttonsFinishMenu[0] = FinishPanel.transform.FindChild("ButtonMainMenu").GetComponent<ButtonBase>();
        buttonsFinishMenu[1] = FinishPanel.transform.FindChild("ButtonRestart").GetComponent<ButtonBase>();
        buttonsFinishMenu[2] = FinishPanel.transform.FindChild("ButtonPlay").GetComponent<ButtonBase>();
        buttonsFinishMenu[3] = FinishPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();


        buttonsLost[0] = LostPanel.transform.FindChild("ButtonMainMenu").GetComponent<ButtonBase>();
        buttonsLost[1] = LostPanel.transform.FindChild("ButtonRestart").GetComponent<ButtonBase>();
        buttonsLost[2] = LostPanel.transform.FindChild("ButtonLocalHighscore/ButtonLocalHighscore").GetComponent<ButtonBase>();
        buttonsLost[3] = LostPanel.transform.FindChild("ButtonPlay").GetComponent<ButtonBase>();

        buttonsExtraTime[0] = ExtraTimePanel.transform.FindChild("Popup/ButtonGetIt").GetComponent<ButtonBase>();
		
        // Indices are used directly elsewhere: buttonsVsPopup[2] is the INTRO default selection,
        // and buttonsVsPopup[5] is pressed by the highscore button in INTRO.
        buttonsVsPopup[0] = panelVsPopup.transform.FindChild("StartButtonHolder/StartButton").GetComponent<ButtonBase>();
        buttonsVsPopup[1] = panelVsPopup.transform.FindChild("BallSelection/BallShopButton0").GetComponent<ButtonBase>();
        buttonsVsPopup[2] = panelVsPopup.transform.FindChild("BallSelection/BallShopButton1").GetComponent<ButtonBase>();
        buttonsVsPopup[3] = panelVsPopup.transform.FindChild("BallSelection/BallShopButton2").GetComponent<ButtonBase>();
        buttonsVsPopup[4] = panelVsPopup.transform.FindChild("LevelSelectionButtonHolder/LevelSelectionButton").GetComponent<ButtonBase>();
        buttonsVsPopup[5] = panelVsPopup.transform.FindChild("ButtonHolder_ButtonSuperSonic/ButtonSuperSonic/SuperSonicTweenAnimationHolder/SuperSonicBox").GetComponent<ButtonBase>();
		
        // inTransition is also written from the static SetMenuState, so it is a static shared
        // through the base class; in this class it is cleared only by SetInTransitionFalse.
        inTransition = true;


    }
    /// <summary>
    /// Runs the base update first, then the animation-end callback timer.
    /// </summary>
    protected override void Update()
    {
        base.Update();

		
		UpdateEventDelegateCall();
    }
    /// <summary>
    /// Static read of the same value GetCurrentMenu returns.
    /// </summary>
    public static IngameMenuState currentIngameMenuState
    {
        get { return instance.currentMenuState; }
       
    }
    IngameMenuState GetCurrentMenu()
    {
        return currentMenuState;
    }

    /// <summary>
    /// State before the most recent SetMenuState change; HideAll does not update it.
    /// </summary>
    public IngameMenuState GetLastMenu()
    {
        return lastMenuState;
    }

    public GameObject GetExtraTimePanel()
    {
        return ExtraTimePanel;
    }
	
    /// <summary>
    /// Chooses which button gets gamepad or keyboard focus for the current state; NONE and OUTRO
    /// select nothing.
    /// </summary>
    protected override void GamepadButtonSelectionMenu()
    {
        switch (currentMenuState)
        {
            case IngameMenuState.INTRO:
                {
                    // INTRO focus goes to the third ball shop button, and only when keyboard or
                    // gamepad control is active; the other states select regardless.
                    if (usingKeyboard || gamePadConnected)
                    {
                        selectedObject = buttonsVsPopup[2].gameObject;
                        SelectGameObject(selectedObject);
                    }
                    break;
                }
            case IngameMenuState.PAUSE:
                {
                    // Restores the last focused pause button if the base class remembered one,
                    // otherwise falls back to Play.
                    if (lastSelectedObject[0] != null)
                        selectedObject = lastSelectedObject[0];
                    else
                        selectedObject = PauseMenuPanel.transform.FindChild("ButtonPlay").gameObject;

                    SelectGameObject(selectedObject);
                    break;
                }
            case IngameMenuState.FINISH:
                {
                    selectedObject = FinishPanel.transform.FindChild("ButtonPlay").gameObject;
                    SelectGameObject(selectedObject);
                    break;
                }
            case IngameMenuState.LOST:
                {
                    selectedObject = LostPanel.transform.FindChild("ButtonRestart").gameObject;
                    SelectGameObject(selectedObject);
                    break;
                }
            case IngameMenuState.EXTRATIME:
                {
                    selectedObject = buttonsExtraTime[0].gameObject;
                    SelectGameObject(selectedObject);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Sets NONE directly without SetMenuState, so lastMenuState stays as it was and none of the
    /// NONE side effects (HUD, coin shop, pause close) run.
    /// </summary>
    public static void HideAll()
    {
        if (instance.selectedObject != null)
        {
            instance.UnselectCurrentObject();
        }
        instance.currentMenuState = IngameMenuState.NONE;
    }
    /// <summary>
    /// Shows the pause panel and clears the highlight of the previous selection; Play is focused
    /// only for gamepad or keyboard users. It then re-enables the pause buttons that a popup may
    /// have disabled.
    /// </summary>
    private void EnablePauseMenu()
    {
        PauseMenuPanel.SetActive(true);

        if (gamePadConnected || usingKeyboard)
        {
            if (selectedObject != null)
                selectedObjectButtonInterface.selectabelButton_Selected = false;

            selectedObject = PauseMenuPanel.transform.FindChild("ButtonPlay").gameObject;
            SelectGameObject(selectedObject);
        }
        else
        {
            if (selectedObject != null)
                selectedObjectButtonInterface.selectabelButton_Selected = false;
        }

        EnableBackgroundButtons();
    }

    /// <summary>
    /// Runs as the callback when the reversed pause animation ends, so time resumes only after the
    /// panel has animated out. LevelController.SetLastState pairs with the SetState(PAUSE) call in
    /// SetMenuState.
    /// </summary>
    private void DisablePauseMenu()
    {
            PauseMenuPanel.SetActive(false);
            
            HUDPanel.SetVisible(true, true);
            SoccerUtilities.ResumeTime();
            LevelController.SetLastState();
    }

    /// <summary>
    /// Sets inTransition; the forward extra-time animation clears it through SetInTransitionFalse
    /// when it ends.
    /// </summary>
    private void EnableExtraTime()
    {	
		inTransition = true;
		ExtraTimePanel.SetActive(true);	
	}

	
    private void DisableExtraTime()
    {
        ExtraTimePanel.SetActive(false);
    }

    /// <summary>
    /// Animates the extra-time panel out and deactivates it afterwards; this does not change
    /// currentMenuState.
    /// </summary>
    public void CloseExtraTime()
    {
        StartMenuAnimation(menuAnimation_ExtraTime, true, new EventDelegate(DisableExtraTime));
    }

    /// <summary>
    /// Shows the finish panel and the cursor and hides the HUD; Play gets focus only for gamepad or
    /// keyboard users.
    /// </summary>
    private void EnableLevelFinish()
    {
        FinishPanel.SetActive(true);

        Cursor.Instance.Show = true;

        HUDPanel.SetVisible(false, true);

        if (gamePadConnected || usingKeyboard)
        {
            if (selectedObject != null)
                selectedObjectButtonInterface.selectabelButton_Selected = false;

            selectedObject = FinishPanel.transform.FindChild("ButtonPlay").gameObject;
            SelectGameObject(selectedObject);
        }
        else
        {
            if (selectedObject != null)
                selectedObjectButtonInterface.selectabelButton_Selected = false;
        }
    }

    private void DisableLevelFinish()
    {

        FinishPanel.SetActive(false);

        HUDPanel.SetVisible(true, true);
    }

    /// <summary>
    /// Unlike EnableLevelFinish it leaves the HUD and cursor alone; SetMenuState hides the HUD
    /// itself for LOST.
    /// </summary>
    private void EnableLevelLost()
    {
        LostPanel.SetActive(true);

        if (gamePadConnected || usingKeyboard)
        {
            if (selectedObject != null)
                selectedObjectButtonInterface.selectabelButton_Selected = false;

            selectedObject = LostPanel.transform.FindChild("ButtonRestart").gameObject;
            SelectGameObject(selectedObject);
        }
        else
        {
            if (selectedObject != null)
                selectedObjectButtonInterface.selectabelButton_Selected = false;
        }
    }

    private void DisableLevelLost()
    {

        LostPanel.SetActive(false);

        HUDPanel.SetVisible(true, true);
    }

    /// <summary>
    /// Each cup sound plays only when the level awarded at least 1, 2 or 3 cups respectively. For
    /// example, with 2 cups the first and second calls play the normal clip and the final call
    /// stays silent.
    /// </summary>
    public void PlayFirstCupSound()
    {
        if (LevelInformation.instance.GetCurrentCups() >= 1)
        {
            Audio.PlaySound(normalCup, 1.0f);
        }

    }

    public void PlaySecondCupSound()
    {
        if (LevelInformation.instance.GetCurrentCups() >= 2)
        {
            Audio.PlaySound(normalCup, 1.0f);
        }
    }

    public void PlayFinalCupSound()
    {
        if (LevelInformation.instance.GetCurrentCups() >= 3)
        {
            Audio.PlaySound(finalCup, 1.0f);
        }

        // Scheduled by method name whatever the cup count, so renaming showRateMeDialog stops this
        // call from finding it.
        Invoke("showRateMeDialog", 2.0f);

    }

    public void PlayNewRecordStampSound()
    {
        Audio.PlaySound(newRedcordStamp, 1.0f);

    }

    public void PlayNewChapterSound()
    {
        Audio.PlaySound(newChapterSound, 1.0f);

    }

    public void showRateMeDialog()
    {
        // Acts only on level 5; on other levels the scheduled call does nothing.
        if (GameController.instance.currentLevel == 5)
        {
            GameController.instance.onDefaultRequestClicked();
        }
    }

    /// <summary>
    /// Central transition: a request for the current state does nothing. Otherwise the old state
    /// becomes lastMenuState before the per-state side effects run, so the branches below can read
    /// both.
    /// </summary>
    static public void SetMenuState(IngameMenuState nextMenuState)
    {
        if (nextMenuState == instance.currentMenuState)
            return;

        instance.lastMenuState = instance.currentMenuState;
        instance.currentMenuState = nextMenuState;

        switch (nextMenuState)
        {
            case IngameMenuState.NONE:
                {
                    instance.coinShopButton.SetButtonBuyingActive(true);


                    // Closing the pause menu: the HUD returns after 0.3 s while the pause panel
                    // animates out in reverse, and DisablePauseMenu runs when that animation ends.
                    if (instance.lastMenuState == IngameMenuState.PAUSE)
                    {
                        instance.Invoke("EnableHudState", 0.3f);
                        instance.StartMenuAnimation(instance.menuAnimation_Pause, true, new EventDelegate(instance.DisablePauseMenu));

                        NormalCamera.instance.EnableScrolling();
                    }
                    else
                    {
                        // Any other return to NONE, such as from INTRO, shows the HUD at once.
                        HUDPanel.SetVisible(true, true);
                    }
                    break;
                }
            case IngameMenuState.PAUSE:
                {
                    instance.coinShopButton.SetButtonBuyingActive(false);
                    SoccerUtilities.StopTime();
                    // currentMenuState is already PAUSE here, so both HUD properties evaluate to
                    // false and the HUD and coin shop button are hidden.
                    HUDPanel.SetVisible(hudVisible_general, false);

                    HUDPanel.SetVisibleCoinShop(hudVisible_purchasePlusButton);

                    Cursor.Instance.Show = true;

                    instance.StartMenuAnimation(instance.menuAnimation_Pause, false);
                    // MenuRoomStateUpdate refuses to open the pause menu again while the level
                    // state is PAUSE.
                    LevelController.SetState(LevelState.PAUSE);
                    instance.EnablePauseMenu();
                    break;
                }
            case IngameMenuState.EXTRATIME:
                {
                    // The analog pad is reset before the HUD is hidden; the coin shop stays
                    // visible during extra time, matching hudVisible_purchasePlusButton.
                    Singleton<HudAnalogPadRelative>.Instance.ResetPad();
                    HUDPanel.SetVisible(false, true);
                    HUDPanel.SetVisibleCoinShop(true);

                    SoccerUtilities.StopTime();

                    instance.EnableExtraTime();
                    // The panel is activated before its animation starts; inTransition is cleared
                    // only when that animation ends.
                    instance.StartMenuAnimation(instance.menuAnimation_ExtraTime, false, new EventDelegate(instance.SetInTransitionFalse));

                    break;
                }
            case IngameMenuState.FINISH:
                {
                    inTransition = true;
                    instance.EnableLevelFinish();
                    instance.StartMenuAnimation(instance.menuAnimation_LevelFinished, false);

                    // Each entry into FINISH counts one played level for the interstitial and
                    // shop-screen counters that GotoMainMenu later tests.
                    InterstitialController.levelsPlayedSinceLastInterstitial++;
                    GameController.instance.shopScreenCounter++;
                    GameController.instance.levelPlayedSinceLastShopScreen++;

                    // The level's coins are added to the player's total and the level counter is
                    // zeroed before saving, so a second banking adds nothing. Example: 40 level
                    // coins and 100 owned give 140 saved, with level coins at 0.
                    GameController.instance.PlayerCoins += LevelController.instance.GetCoinsCurrentLevel();
                    LevelController.instance.SetCoinsCurrentLevel(0);
                    GameController.instance.SavePlayerCoins();
                    AchievementsController.instance.UpdateWithOnlineAchievements();
                    GameController.InstLivetile();

                    break;
                }
            case IngameMenuState.LOST:
                {
                    inTransition = true;
                    instance.EnableLevelLost();
                    instance.StartMenuAnimation(instance.menuAnimation_LevelLost, false);

                    HUDPanel.SetVisible(false, true);
                    HUDPanel.SetVisibleCoinShop(false);
                    // A lost level counts toward interstitials but, unlike FINISH, not toward the
                    // shop-screen counters.
                    InterstitialController.levelsPlayedSinceLastInterstitial++;

                    InputController.ResetGamePadPosition();
                    SoccerUtilities.AnalyticsLogEventWithLevelIdentifier("LEVEL_GAMEOVER");

                    // Same banking as FINISH: coins collected before losing are kept.
                    GameController.instance.PlayerCoins += LevelController.instance.GetCoinsCurrentLevel();
                    LevelController.instance.SetCoinsCurrentLevel(0);
                    GameController.instance.SavePlayerCoins();
                    AchievementsController.instance.UpdateWithOnlineAchievements();
                    GameController.InstLivetile();

                    break;
                }
            case IngameMenuState.OUTRO:
                {
                    instance.coinShopButton.SetButtonBuyingActive(false);
                    break;
                }

            default:
                break;
        }

        // While a popup is stacked over the menu, the buttons of the new state are disabled.
        if (instance.popupHierarchy.Count > 0)
        {
            instance.DisableBackgroundButtons();
        }

        // Focus is chosen last, after the panels for the new state are active.
        instance.GamepadButtonSelection();
    }

    public void SetInTransitionTrue()
    {
        inTransition = true;
    }

    public void SetInTransitionFalse()
    {
        inTransition = false;
    }

    /// <summary>
    /// Only shows the lost panel and its selection; it neither changes the state nor plays the
    /// animation.
    /// </summary>
    public void SetLevelLostEnabled()
    {
        EnableLevelLost();
    }

    public void SetLevelLostTriggers()
    {
    }

    /// <summary>
    /// Maps back, pause and highscore inputs to transitions or popups according to the current
    /// state.
    /// </summary>
    protected override void MenuRoomStateUpdate()
    {
        switch (currentMenuState)
        {
            case IngameMenuState.NONE:
                {
                    // On chapter 1, level 1, all input handling in NONE is skipped while the
                    // tutorial popup is showing.
                    if (GameController.instance.currentChapter == 1 && GameController.instance.currentLevel == 1 && TutorialPopup != null)
                    {
                        if (TutorialPopup.GetComponent<PopupBase>().GetShow())
                        {
                            return;
                        }
                    }

                    // The pause menu opens only when the extra-time panel is inactive and the
                    // level is neither already paused nor in its intro.
                    if (InputController.GamepadPauseButton && !ExtraTimePanel.activeInHierarchy && (currentMenuState != IngameMenuState.PAUSE) && LevelController.CurrentState != LevelState.PAUSE && LevelController.CurrentState != LevelState.IN_GAME_INTRO)
                    {
                        SetMenuState(IngameMenuState.PAUSE);
                    }
                }
                break;
            case IngameMenuState.PAUSE:
                {
                    // Back in PAUSE resumes play through the NONE transition; the highscore button
                    // opens the highscore popup.
                    if (InputController.ControlBack)
                    {
                        SetMenuState(IngameMenuState.NONE);
                    }
                    else if (InputController.MenuHighscoreButton)
                    {
                        ShowPopup(MenuControllerParent.MenuPopup.HIGHSCORE, true);
                    }
                }
                break;
            case IngameMenuState.FINISH:
                {
                    if (InputController.MenuHighscoreButton)
                    {
                        ShowPopup(MenuControllerParent.MenuPopup.HIGHSCORE, true);
                    }
                    else if (InputController.ControlBack)
                    {
                        GotoMainMenu();
                    }
                }
                break;
            case IngameMenuState.LOST:
                {
                    if (InputController.MenuHighscoreButton)
                    {
                        ShowPopup(MenuControllerParent.MenuPopup.HIGHSCORE, true);
                    }
                    else if (InputController.ControlBack)
                    {
                        GotoMainMenu();
                    }
                }
                break;
            case IngameMenuState.INTRO:
                {
                    if (InputController.ControlBack)
                    {
                        // Back from the VS popup fades for 0.45 s and loads the main menu by
                        // method name after 0.5 s, so the fade finishes first.
                        Fade.FadeOut(0.45f);
                        Invoke("GotoMainMenuFromVsPopup", 0.5f);
                    }

                    if (InputController.MenuHighscoreButton)
                    {
                        if(buttonsVsPopup[5] != null)
                        {
                            // Simulates a full press of the super sonic box button, slot 5 from
                            // Start.
                            buttonsVsPopup[5].OnEnterDown();
                            buttonsVsPopup[5].OnEnterUp();                        
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Leaves from the intro: time is resumed and the audio mute reapplied from settings before
    /// loading, always jumping to level selection.
    /// </summary>
    public void GotoMainMenuFromVsPopup()
    {
        SoccerUtilities.ResumeTime();
        Audio.Mute(!GameController.instance.soundEnabled);
        GameController.instance.mainMenuJumper = "LevelSelection";

        SoccerUtilities.ResetPhysic2DLayers();
        SoccerUtilities.LoadLevel("MainMenu");
    }

    public override void EnableBackgroundButtons()
    {
        SetMenuButtonsActive(true);
    }

    public override void DisableBackgroundButtons()
    {
        SetMenuButtonsActive(false);
    }

    /// <summary>
    /// NONE and OUTRO have no button set, so enabling or disabling does nothing there.
    /// </summary>
    void SetMenuButtonsActive(bool state)
    {
        switch (currentMenuState)
        {
            case IngameMenuState.INTRO:
                {
                    SetButtonsState(buttonsVsPopup, state);
                    break;
                }
            case IngameMenuState.PAUSE:
                {
                    SetButtonsState(buttonsPauseMenu, state);
                    break;
                }
            case IngameMenuState.FINISH:
                {
                    SetButtonsState(buttonsFinishMenu, state);
                    break;
                }
            case IngameMenuState.LOST:
                {
                    SetButtonsState(buttonsLost, state);
                    break;
                }
            case IngameMenuState.EXTRATIME:
                {
                    SetButtonsState(buttonsExtraTime, state);
                    break;
                }
            default:
                break;
        }
    }


    /// <summary>
    /// Every slot must be filled; a null element throws.
    /// </summary>
    void SetButtonsState(ButtonBase[] buttonArray, bool state)
    {
        for (int i = 0; i < buttonArray.Length; i++)
        {
            buttonArray[i].setEnabled(state);
        }
    }

    /// <summary>
    /// Invoked by name from the PAUSE-to-NONE transition after 0.3 s.
    /// </summary>
    void EnableHudState()
    {
        HUDPanel.SetVisible(true, true);
    }

    /// <summary>
    /// Picks the main menu's start screen: chapter selection when the level unlocked a new chapter,
    /// otherwise level selection.
    /// </summary>
    void GotoMainMenu()
    {
        SoccerUtilities.ResumeTime();
        Audio.Mute(!GameController.instance.soundEnabled);

        if (!LevelController.instance.newChapterUnlocked)
        {
            GameController.instance.mainMenuJumper = "LevelSelection";
        }
        else
        {
            GameController.instance.mainMenuJumper = "ChapterSelection";
        }

        SoccerUtilities.ResetPhysic2DLayers();

        //call shop screen only after min. 5 levels have been played since the app was started and more than 2 levels played since the last shop screen
        if (GameController.instance.shopScreenCounter >= 5 && GameController.instance.levelPlayedSinceLastShopScreen > 2)
        {
            // Example: a counter of 5 with 3 levels since the last shop screen shows the shop and
            // resets shopScreenCounter here; a counter of 5 with only 2 levels loads the plain
            // main menu.
            GameController.instance.shopScreenCounter = 0;
            FadeOutAndCallMethod(GotoMainMenuWithShopScreen);
        }
        else
        {
            FadeOutAndCallMethod(LoadMainMenu);
        }
    }

    /// <summary>
    /// The delegate itself is never called; only its method name is passed to Invoke, which looks
    /// the name up on this component. So del must be a parameterless method of this class. The 0.5
    /// s delay outlasts the 0.45 s fade.
    /// </summary>
    void FadeOutAndCallMethod(Func del)
    {
        //fade and wait for 0.5s
        Fade.FadeOut(0.45f);
        Invoke(del.Method.Name, 0.5f);
    }

    /// <summary>
    /// Coroutine alternative that calls the delegate directly after 0.5 s. WaitForSeconds uses
    /// scaled time, so it waits longer when Time.timeScale is reduced, and never ends while it is
    /// zero.
    /// </summary>
    IEnumerator DelayedMethodCall(Func del)
    {
        yield return new WaitForSeconds(0.5f);
        del();
    }
    void LoadMainMenu()
    {
        SoccerUtilities.LoadLevel("MainMenu");
    }
    /// <summary>
    /// Hands the loading of MainMenu to the shop teaser of GameController.
    /// </summary>
    void GotoMainMenuWithShopScreen()
    {
        GameController.instance.ShowShopTeaser("MainMenu");
    }
}
