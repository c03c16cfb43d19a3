/*
 * Keeps one persistent game controller that owns the loaded save data and hands it to the rest of
 * the game: level unlocks, cups, times, chapter scores, achievements, outfits, coins, settings and
 * which free balls were used. Awake sets up the single instance, loads or creates the save
 * container, caches the cup totals and spawns the helper objects. After that, most setters change
 * the in-memory container and then call WriteSaveGame. The class also handles callbacks from the
 * ad, billing, dialog and more-games managers, turning purchases into coins or ad removal. Each
 * frame it watches the screen size so it can rebuild ads and raise the resize events.
 */
using System;
using System.Collections.Generic;
using galrerel;
using UnityEngine;

/// <summary>
/// Scene-persistent singleton. Many static members read through the static instance, so they need
/// Awake to have run on the surviving object first.
/// </summary>
public class GameController : MonoBehaviour, AdManager.Delegate, BillingManager.Delegate, DialogManager.Delegate, MoreGamesManager.Delegate
{
    public const bool isReleaseBuild = true;
    public const int showShopAfterLevelCount = 5;
    public static bool isAndroidTvBuild = false;
    public static GameController instance;
    public static CustomizationController.Outfit myTeamOutfit;
    public static CustomizationController.Outfit enemyTeamOutfit;
    public static float soundTimer;
    public static bool iapAvailable;

    public delegate void BillingEvent();

    public delegate void PlusBBillingEvent();

    public delegate void OnAdsDisableEvent();

    public delegate void OnResizeEvent();

    /// <summary>
    /// Awake gives this event and the success event empty handlers, so raising them works even when
    /// nothing has subscribed.
    /// </summary>
    public static event BillingEvent BillingOnPurchaseFailure;

    public static event PlusBBillingEvent BillingOnPurchaseSuccess;

    public static event OnAdsDisableEvent OnAdsDisable;

    public static event OnResizeEvent OnResize;

    public static event OnResizeEvent OnResizePlayersInMenu;

    /// <summary>
    /// Returned by GetNextScene; nothing in this class assigns it.
    /// </summary>
    [HideInInspector] public string nextScene;

    // Setting references
    [SerializeField] private GameObject[] instantiatedOnStart;

    /// <summary>
    /// Awake creates these as children and treats some indices specially: index 1 gets its spinner
    /// initialised, index 2 is moved far off to the side, and index 3 gets a fixed z. The order of
    /// this array therefore matters.
    /// </summary>
    [SerializeField] private GameObject[] instantiatedOnStartAsChild;

    [SerializeField] private GameObject analyticsPopupPrefab;

    [SerializeField] public GameObject w8LiveTilePrefab;

    [SerializeField] private LoadFromWebController loadFromWebController;

    [SerializeField] private InterstitialController interstitialController;

    [SerializeField] private VirtualCurrencyController virtualCurrencyController;


    [SerializeField] private SocialGamingController socialGamingController;


    // Level staging/editor variables
    public bool usingKeyboardToControlMenu;

    /// <summary>
    /// When set, the next scene load counts as a changed level even if the same scene was reloaded.
    /// OnLevelWasLoaded clears it afterwards.
    /// </summary>
    public bool overrideLevelChanged;
    /// <summary>
    /// Set in OnLevelWasLoaded: false when the loaded scene index matches the last recorded level,
    /// true otherwise.
    /// </summary>
    public bool levelChanged;
    public bool restartedLevel;
    public int shopScreenCounter;
    public int levelPlayedSinceLastShopScreen;
    private string saveGamePath;

    /// <summary>
    /// The single in-memory save model. Loaded in LoadSaveGame and written whole by WriteSaveGame,
    /// and almost every getter and setter here reads it directly.
    /// </summary>
    private SaveDataContainer currentSaveDataContainer;
    /// <summary>
    /// Built in the static constructor and only read after that. It drives GetOutFitPrice and
    /// GetOutfitCount, and ShowShopTeaser uses that count as the range of outfit indices.
    /// </summary>
    private static Dictionary<CustomizationController.Outfit, int> outfitPrices;
    /// <summary>
    /// Updated by OnApplicationFocus. ResizeGame skips its work while this is true.
    /// </summary>
    private bool isApplicationOutOfFocus;
    private bool useAchievements = true;
    private static bool askedForGpgsThisRound;
    /// <summary>
    /// The last screen height and width that were handled. CheckGameResize compares them with the
    /// current Screen size each LateUpdate.
    /// </summary>
    private int oldHeightInPix;
    private int oldWidthInPix;

    /// <summary>
    /// Starts at -1, and only the EnemyTeamID property changes it.
    /// </summary>
    private int enemyTeamID = -1;

    /// <summary>
    /// Cached cups per chapter, where index 0 holds chapter 1. Awake sizes it to maxChapters, and
    /// UpdateCupVars refills it after each SaveLevel.
    /// </summary>
    public int[] chapterCups;

    /// <summary>
    /// Upper bound for level ids in the unlock, score and completion loops. Levels are numbered 1
    /// to maxLevels.
    /// </summary>
    public int maxLevels = 10;


    static GameController()
    {
        // Prices in coins for each outfit. Nine outfits are listed, so GetOutfitCount returns 9.
        outfitPrices = new Dictionary<CustomizationController.Outfit, int>
        {
            {CustomizationController.Outfit.DEFAULT, 0},
            // Sport Outfits
            {CustomizationController.Outfit.SECOND, 1000},
            {CustomizationController.Outfit.HAWAII, 3000},
            {CustomizationController.Outfit.SUIT, 4000},
            {CustomizationController.Outfit.BUNNY, 6000},
            {CustomizationController.Outfit.OKTOBERFEST, 9000},
            // Halloween Outfits
            {CustomizationController.Outfit.HELLOWEEN_JACKOLANTERN, 7500},
            {CustomizationController.Outfit.HELLOWEEN_MUMMY, 7500},
            {CustomizationController.Outfit.HELLOWEEN_SKELETON, 7500}
        };
    }

    private GameState currentGameStateGetter;

    /// <summary>
    /// A static facade over a field on the instance. Reading or writing it before Awake has
    /// assigned instance dereferences null.
    /// </summary>
    public static GameState currentGameState
    {
        get { return instance.currentGameStateGetter; }
        set { instance.currentGameStateGetter = value; }
    }

    public static GameObject w8LiveTile
    {
        get { return instance.w8LiveTilePrefab; }
    }

    /// <summary>
    /// True once the analytics permission question has been answered. RequestAnalyticsPermission
    /// uses it to avoid asking again.
    /// </summary>
    public bool GetAskedForAnalytics()
    {
        return currentSaveDataContainer.settingsSaveData.askedForAnalytics;
    }

    public bool GetAnalyticsEnabled()
    {
        return currentSaveDataContainer.settingsSaveData.analyticsEnabled;
    }

    public List<TutorialSaveData> GetTutorialSaveData()
    {
        return currentSaveDataContainer.tutorialData;
    }

    public List<BallUsedForFreeSaveData> GetBallUsedSaveData()
    {
        return currentSaveDataContainer.ballUsedList;
    }


    /// <summary>
    /// Awake sets this to true; nothing else here changes it.
    /// </summary>
    public bool syncAvaillable { get; set; }


    public bool allMuted { get; set; }

    /// <summary>
    /// These three flags mirror the settings save data. LoadSaveGame fills them, and the
    /// Set...Enabled methods keep the flag and the saved value in step.
    /// </summary>
    public bool soundEnabled { get; private set; }

    public bool musicEnabled { get; private set; }

    public bool vibrationEnabled { get; private set; }

    /// <summary>
    /// Set once in Awake from Framework.IsVibraSupported.
    /// </summary>
    public static bool canUseVibrationOnThisAndroidVersion { get; private set; }

    /// <summary>
    /// Static, so it is read without an instance. LoadSaveGame loads it from the settings, and only
    /// SetAdsAway(true) changes it at runtime.
    /// </summary>
    public static bool adsAway { get; private set; }

    public int currentChapter { get; set; }

    public int currentLevel { get; set; }

    /// <summary>
    /// Reads and writes the team straight into playerSaveData. Call SavePlayerTeam afterwards to
    /// persist the change.
    /// </summary>
    public int currentTeam
    {
        get { return currentSaveDataContainer.playerSaveData.team; }
        set { currentSaveDataContainer.playerSaveData.team = value; }
    }

    public string mainMenuJumper { get; set; }

    public int unlockingChapter { get; set; }

    /// <summary>
    /// Backed by playerSaveData.coins. Changes are kept only in memory until SavePlayerCoins or
    /// another WriteSaveGame call runs.
    /// </summary>
    public int PlayerCoins
    {
        get
        {
            return currentSaveDataContainer.playerSaveData.coins <= int.MaxValue
                ? currentSaveDataContainer.playerSaveData.coins
                : int.MaxValue;
        }
        set
        {
            if (value <= int.MaxValue)
                currentSaveDataContainer.playerSaveData.coins = value;
            else
                currentSaveDataContainer.playerSaveData.coins = int.MaxValue;
        }
    }

    /// <summary>
    /// Remembers where ShowShopTeaser was going, so the shop screen can continue to that level
    /// afterwards.
    /// </summary>
    public string levelAfterShopScreen { get; private set; }

    /// <summary>
    /// An achievement counts as unlocked only when Progress exactly equals Goal. UpdateAchievement
    /// clamps progress down to the goal, so a finished achievement reaches exact equality.
    /// </summary>
    public int GetUnlockedAchievementsCount()
    {
        var unlockedAchievements = 0;

        foreach (var achievement in currentSaveDataContainer.achievementList)
        {
            if (achievement.Progress == achievement.Goal)
            {
                unlockedAchievements++;
            }
        }

        return unlockedAchievements;
    }

    public List<AchievementSaveData> AchievementData
    {
        get { return currentSaveDataContainer.achievementList; }
        set { currentSaveDataContainer.achievementList = value; }
    }

    public string GetNextScene()
    {
        return nextScene;
    }

    public int EnemyTeamID
    {
        get { return enemyTeamID; }
        set { enemyTeamID = value; }
    }

    public int maxChapters { get; private set; }

    /// <summary>
    /// Looks the outfit up in the static price table and logs an error when it cannot find a price.
    /// </summary>
    public static int GetOutFitPrice(CustomizationController.Outfit outfit)
    {
        var returnValue = -1;
        outfitPrices.TryGetValue(outfit, out returnValue);

        if (returnValue == -1)
        {
            Debug.LogError("No price for '" + outfit + "' found.");
        }

        return returnValue;
    }

    public static int GetOutfitCount()
    {
        return outfitPrices.Count;
    }

    public static void ChangeViewState(WindowsViewStates viewState)
    {
        W8SnapView.SetSnapState(viewState);
    }

    /// <summary>
    /// Replaces any handlers on the two billing events with empty delegates. The billing callbacks
    /// raise these events without a null check.
    /// </summary>
    private void DelegateNullRegistering()
    {
        BillingOnPurchaseFailure = delegate { };
        BillingOnPurchaseSuccess = delegate { };
    }

    /// <summary>
    /// Scroll target for the coin shop. It starts at 2 and changes only through
    /// SetScrollToItemCoinShop.
    /// </summary>
    private int scrollToItemIndex = 2;

    /// <summary>
    /// Maps a request code to a scroll index: 1 gives 2, 2 gives -1, and any other value leaves the
    /// current index as it is.
    /// </summary>
    public static void SetScrollToItemCoinShop(int _number)
    {
        switch (_number)
        {
            case 1: instance.scrollToItemIndex = 2; break;
            case 2: instance.scrollToItemIndex = -1; break;
        }
    }

    public static int GetScrollToItemCoinShop()
    {
        return instance.scrollToItemIndex;
    }
    

    /// <summary>
    /// Singleton setup. The first controller survives scene loads; any later copy destroys itself
    /// and returns at once, so none of the setup below runs twice.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // Must run before any billing callback can arrive, because those callbacks raise the
        // billing events unguarded.
        DelegateNullRegistering();

        Debug.Log("GAMECONTROLLER");

        // Recording the starting size means CheckGameResize does not fire on the first frame.
        oldWidthInPix = Screen.width;
        oldHeightInPix = Screen.height;

        currentGameState = GameState.MENU;
        // Set before LoadSaveGame, because LoadSaveGame creates chapter score entries for chapters
        // 1 to maxChapters.
        maxChapters = 10;
        Application.runInBackground = false;

        // remove Conroutines.. MOOHAHA!
        StopAllCoroutines();

        // The path must be known before LoadSaveGame and every later WriteSaveGame call.
        saveGamePath = SoccerUtilities.GetSaveGamePath();

        LoadSaveGame();

        // Allocated after loading, then filled right away by UpdateCupVars, which walks this
        // array.
        chapterCups = new int[maxChapters];

        UpdateCupVars();

        // One-time catch-up step. When analytics is on and the conversion marker is still 0, a
        // bought-jersey event is logged for every owned costume except id 0. The marker is then
        // set to 1 and saved, so later launches skip this block.
        if (currentSaveDataContainer.settingsSaveData.analyticsEnabled && currentSaveDataContainer.settingsSaveData.analyticsConversionRate == 0)
        {
            for(int i = 0; i < currentSaveDataContainer.teamData.Count; i++)
            {
                for(int j = 0; j < currentSaveDataContainer.teamData[i].boughtCostumes.Count; j++)
                {
                    if(currentSaveDataContainer.teamData[i].boughtCostumes[j].id != 0)
                    {
                        SoccerUtilities.AnalyticsLogJerseyBoughtEvent((CustomizationController.Outfit)currentSaveDataContainer.teamData[i].boughtCostumes[j].id);
                    }
                }
            }

            currentSaveDataContainer.settingsSaveData.analyticsConversionRate = 1;

            WriteSaveGame();
        }

        foreach (var go in instantiatedOnStart)
        {
            Instantiate(go);
        }

        for (var i = 0; i < instantiatedOnStartAsChild.Length; i++)
        {
            // Children are created at the controller's position and parented to it. Because the
            // controller is never destroyed, they survive scene loads too.
            var ins = Instantiate(instantiatedOnStartAsChild[i], transform.position, Quaternion.identity) as GameObject;
            ins.transform.parent = transform;
            if (i == 1)
            {
                ins.GetComponent<SpinnerDisplayLoading>().Init();
            }
            else if (i == 2)
            {
                ins.transform.position = new Vector3(-10000, 0, 0);
            }
            else if (i == 3)
            {
                ins.transform.position = new Vector3(transform.position.x, transform.position.y, -8.62f);
            }

        }



        SetTargetFrameRates();
        Language.Load("Data/Languages/Strings");
        // BackendInit receives this controller, which implements the ad, billing, dialog and
        // more-games delegate interfaces handled further down.
        BackendInit.Init(this);

        LevelController.shuffleOpponentTeam = true;

        syncAvaillable = true;

        // Initialises any button holders already in the first scene. OnLevelWasLoaded repeats this
        // for each scene loaded later.
        InitButtonHolders();

        loadFromWebController.Init();
        socialGamingController.Init();

        LoadFromWebController.StartLoadInformationFromWeb(LoadFromWebController.CallType.DownloadableContent);
        canUseVibrationOnThisAndroidVersion = Framework.IsVibraSupported();

        // Only the surviving instance reaches this point, so the saved start counter goes up once
        // per launch and is written straight away.
        instance.appStartCount++;
        instance.WriteSaveGame();
    }

    /// <summary>
    /// Treats the reward as a percentage added to the level's playing time. For example, a
    /// MaxPlayTime of 90 with a reward of 20 gives 90 × 120 / 100 = 108. The HUD time is updated to
    /// match. A reward of 0, or having no level controller, changes nothing.
    /// </summary>
    public static void AddTimeReward(int reward)
    {
        if (reward != 0 && LevelController.instance != null)
        {
            var toAdd = 100 + reward;
            var playTime = (float) LevelController.instance.MaxPlayTime;
            playTime *= (toAdd/100.0f);
            LevelController.instance.MaxPlayTime = Mathf.RoundToInt(playTime);
            LevelInformation.instance.SetGameTime(LevelController.instance.MaxPlayTime);
        }
    }

    /// <summary>
    /// Adds the coins and saves at once. A negative reward takes coins away the same way.
    /// </summary>
    public static void AddCoinReward(int reward)
    {
        if (reward != 0)
        {
            instance.PlayerCoins += reward;
            instance.SavePlayerCoins();
        }
    }

    public static void InitInterstitialController()
    {
        instance.interstitialController.Init();
    }

    public static void InitVirtualCurrencyController()
    {
        instance.virtualCurrencyController.Init();
    }

    public void CheckLoginOnStart()
    {
    }

    /// <summary>
    /// Does nothing when the scene has registered no button holders.
    /// </summary>
    private void InitButtonHolders()
    {
        if (ButtonHolderReferences.buttonHoldersInScene == null)
        {
            return;
        }

        for (var i = 0; i < ButtonHolderReferences.buttonHoldersInScene.Length; i++)
        {
            ButtonHolderReferences.buttonHoldersInScene[i].Init();
        }
    }

    /// <summary>
    /// Adds SoccerUtilities.iDT to the static timer until it passes 0.5. From then on, every frame
    /// sets PersistentData.soundAllowed to true.
    /// </summary>
    private void Update()
    {
        if (soundTimer <= 0.5f)
        {
            soundTimer += SoccerUtilities.iDT;
        }
        else
        {
            PersistentData.soundAllowed = true;
        }
    }

    /// <summary>
    /// Runs in LateUpdate, so the check sees the screen size after this frame's Update work.
    /// </summary>
    private void LateUpdate()
    {
        CheckGameResize();
    }

    private void CheckGameResize()
    {
        // No resize handling while the view is snapped.
        if (SnapView.currentlySnapped)
        {
            return;
        }

        if (oldHeightInPix != Screen.height || oldWidthInPix != Screen.width)
        {
            ResizeGame();
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        isApplicationOutOfFocus = !focusStatus;
    }

    /// <summary>
    /// Returns early while the app is out of focus without updating the stored size. The mismatch
    /// therefore remains, and the next LateUpdate after focus returns handles the resize.
    /// </summary>
    private void ResizeGame()
    {
        if(isApplicationOutOfFocus)
        {
            return;
        }


        oldWidthInPix = Screen.width;
        oldHeightInPix = Screen.height;

        if (currentGameState == GameState.INGAME)
        {
            NormalCamera.ApplyNewScreenBorders();
        }

        // Unless ads were removed, the ad is disposed and set up again through InitAd for the new
        // screen size.
        if (!adsAway)
        {
            AdManager.Instance.Dispose();
            InitAd();
        }        
        
        // Raised without a null check. Unlike the billing events, this one gets no empty handler
        // in Awake.
        OnResize();
    }

    /// <summary>
    /// Raises the menu-player resize event. This event also has no empty default handler.
    /// </summary>
    public static void CallResizePlayersInMenu()
    {
        Debug.Log("Resize Players in Menu");
        OnResizePlayersInMenu();
    }

    private void OnDisable()
    {

    }

    /// <summary>
    /// Sets the frame-rate cap: 60 on iPhone and Android, 300 on every other platform.
    /// </summary>
    private void SetTargetFrameRates()
    {
        var targetFrameRate = 0;
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                targetFrameRate = 60;
                break;
            case RuntimePlatform.Android:
                targetFrameRate = 60;
                break;
            default:
                targetFrameRate = 300;
                break;
        }
        Application.targetFrameRate = targetFrameRate;
    }

    /// <summary>
    /// Runs after each scene load. It resets the state to MENU, hides the overlay, forces a garbage
    /// collection and clears audio. It then decides whether this load counts as a new level.
    /// </summary>
    private void OnLevelWasLoaded()
    {
        currentGameState = GameState.MENU;
        OverlayController.SetOverlayEnabled(false);
        GC.Collect();
        Audio.ClearAll();
        // Same scene index as last time means a restart: the opponent team is not reshuffled, and
        // ads are queued again. A different scene is a new level and shuffles the opponent, except
        // that the loading screen neither queues ads nor is recorded as the last level. So going
        // A, then LoadingScreen, then A still counts as a restart of A.
        if (overrideLevelChanged)
        {
            levelChanged = true;
        }
        else if (Application.loadedLevel == PersistentData.lastLoadedLevel)
        {
            levelChanged = false;
            LevelController.shuffleOpponentTeam = false;
            QueryLoadAdsAfterLoadingScreen();
        }
        else
        {
            levelChanged = true;
            if (Application.loadedLevelName != "LoadingScreen")
            {
                QueryLoadAdsAfterLoadingScreen();
                PersistentData.lastLoadedLevel = Application.loadedLevel;
            }

            LevelController.shuffleOpponentTeam = true;
        }

        // The override lasts for one load only.
        overrideLevelChanged = false;

        InitButtonHolders();
    }

    /// <summary>
    /// Invoke finds the method by its name string, so renaming ShowAdsAfterLoadingScreen stops the
    /// one-second delayed show without any compile error.
    /// </summary>
    private void QueryLoadAdsAfterLoadingScreen()
    {
        Invoke("ShowAdsAfterLoadingScreen", 1.0f);
    }

    /// <summary>
    /// Checks adsAway again when it fires, because ads may have been removed during the one-second
    /// delay.
    /// </summary>
    private void ShowAdsAfterLoadingScreen()
    {
        if (!adsAway)
        {
            SetAdsVisible(true);
        }
    }

    /// <summary>
    /// Asks every CameraAdCheck in the scene to react to the current ad state. SetAdsVisible calls
    /// this when it is asked to resize.
    /// </summary>
    private void CheckAllCamsForAds()
    {
        var cameraAdChecks = FindObjectsOfType<CameraAdCheck>();
        for (var i = 0; i < cameraAdChecks.Length; i++)
        {
            cameraAdChecks[i].CheckForAdAndResize();
        }
    }

    /// <summary>
    /// Hides ads when snapped and shows them otherwise, then passes the same flag to every
    /// CameraAdCheck.
    /// </summary>
    public void SetDeactivateAdsOnSnapView(bool adsDeactivate)
    {
        SetAdsVisible(!adsDeactivate);

        var cameraAdChecks = FindObjectsOfType<CameraAdCheck>();
        for (var i = 0; i < cameraAdChecks.Length; i++)
        {
            cameraAdChecks[i].SetDeactivateAdsOnSnapView(adsDeactivate);
        }
    }

    /// <summary>
    /// Loads the container, or starts an empty one when loading returns null. It then fills in
    /// defaults and finally writes the result back. Awake depends on saveGamePath and maxChapters
    /// being set before this runs.
    /// </summary>
    public void LoadSaveGame()
    {
        currentSaveDataContainer = SaveDataController.Instance.Load(saveGamePath);

        if (currentSaveDataContainer == null)
        {
            currentSaveDataContainer = new SaveDataContainer();
        }

        // Makes sure chapter 1 level 1 is always unlocked. It adds the entry only when missing, so
        // repeated launches do not duplicate it.
        UnlockLevel(1, 1);

        if (currentSaveDataContainer.playerSaveData == null)
        {
            currentSaveDataContainer.playerSaveData = new PlayerSaveData();
            currentSaveDataContainer.playerSaveData.coins = 0;
            currentSaveDataContainer.playerSaveData.team = 1;
        }

        // With no settings record, music, sound and vibration default to on, and the analytics,
        // GPGS and ad-removal markers start cleared. The matching in-memory flags are set to the
        // same values.
        if (currentSaveDataContainer.settingsSaveData == null)
        {
            currentSaveDataContainer.settingsSaveData = new SettingsSaveData();
            currentSaveDataContainer.settingsSaveData.musicEnabled = true;
            currentSaveDataContainer.settingsSaveData.soundEnabled = true;
            currentSaveDataContainer.settingsSaveData.vibrationEnabled = true;
            currentSaveDataContainer.settingsSaveData.askedForAnalytics = false;
            currentSaveDataContainer.settingsSaveData.nemShownOnStart = false;
            currentSaveDataContainer.settingsSaveData.askedForGPGSCount = 0;
            currentSaveDataContainer.settingsSaveData.analyticsConversionRate = 0;
            currentSaveDataContainer.settingsSaveData.adsAway = false;
            adsAway = false;
            musicEnabled = true;
            soundEnabled = true;
            vibrationEnabled = true;
        }
        else
        {
            musicEnabled = currentSaveDataContainer.settingsSaveData.musicEnabled;
            soundEnabled = currentSaveDataContainer.settingsSaveData.soundEnabled;
            vibrationEnabled = currentSaveDataContainer.settingsSaveData.vibrationEnabled;
            adsAway = currentSaveDataContainer.settingsSaveData.adsAway;
        }

        // Registers every known achievement with progress 0 and its current goal. Missing ones are
        // created. Existing ones keep their progress, but take the new goal, and progress is
        // clamped if it is now above that goal. Writing is deferred to the single save at the end.
        if (useAchievements)
        {
            UpdateAchievement("ownrules", 0.0f, 5.0f, false);
            UpdateAchievement("fightbullies", 0.0f, 10.0f, false);
            UpdateAchievement("mindthegap", 0.0f, 1.0f, false);
            UpdateAchievement("newcomer", 0.0f, 1.0f, false);
            UpdateAchievement("hobbykicker", 0.0f, 1.0f, false);
            UpdateAchievement("amateurfootballer", 0.0f, 1.0f, false);
            UpdateAchievement("prosoccerplayer", 0.0f, 1.0f, false);
            UpdateAchievement("soccermaster", 0.0f, 1.0f, false);
            UpdateAchievement("soccerchampion", 0.0f, 1.0f, false);
            UpdateAchievement("soccercelebrity", 0.0f, 1.0f, false);
            UpdateAchievement("socceridol", 0.0f, 1.0f, false);
            UpdateAchievement("soccerking", 0.0f, 1.0f, false);
            UpdateAchievement("soccergod", 0.0f, 1.0f, false);
            UpdateAchievement("luckystrike", 0.0f, 1.0f, false);
            UpdateAchievement("99problems", 0.0f, 99.0f, false);
            UpdateAchievement("topscorer", 0.0f, 100.0f, false);
            UpdateAchievement("neat", 0.0f, 30, false);
            UpdateAchievement("nice", 0.0f, 30, false);
            UpdateAchievement("great", 0.0f, 30, false);
            UpdateAchievement("awesome", 0.0f, 30, false);
            UpdateAchievement("super", 0.0f, 30, false);
            UpdateAchievement("wow", 0.0f, 30, false);
            UpdateAchievement("impressive", 0.0f, 30, false);
            UpdateAchievement("sensational", 0.0f, 30, false);
            UpdateAchievement("heroic", 0.0f, 30, false);
            UpdateAchievement("epic", 0.0f, 30, false);
            UpdateAchievement("worldchampion", 0.0f, 210, false);
            UpdateAchievement("universechampion", 0.0f, 300, false);
        }

        // update scores only if no score entries exists for that chapter to avoid iteration of all entries
        for (var currentChap = 1; currentChap <= maxChapters; currentChap++)
        {
            // Adds a zero-score entry for each chapter that lacks one. GetChapterSet and the score
            // updaters rely on these entries existing.
            if (!currentSaveDataContainer.chapterScoreData.Exists(chapter => chapter.chapter == currentChap))
            {
                var chapterData = new ChapterScoreData();
                chapterData.chapter = currentChap;
                chapterData.score = 0;
                currentSaveDataContainer.chapterScoreData.Add(chapterData);
            }
        }

        WriteSaveGame();
    }

    /// <summary>
    /// Stored in settings save data. Awake increments it once per launch.
    /// </summary>
    public int appStartCount
    {
        get
        {
            return currentSaveDataContainer.settingsSaveData.appStartCount;
        }
        set
        {
            currentSaveDataContainer.settingsSaveData.appStartCount = value;
        }
    }

    /// <summary>
    /// Returns null when the chapter has no score entry. LoadSaveGame creates entries for chapters
    /// 1 to maxChapters.
    /// </summary>
    public ChapterScoreData GetChapterSet(int _chapter)
    {
        return currentSaveDataContainer.chapterScoreData.Find(chapter => chapter.chapter == _chapter);
    }

    /// <summary>
    /// Adds up round(time × 100) over levels 1 to maxLevels. Levels without an entry count as 0.
    /// For example, times of 12.34 and 8.5 give 1234 + 850 = 2084.
    /// </summary>
    public int ChapterAllScore(int _chapter)
    {
        var all_score = 0;
        for (var lvl = 1; lvl <= instance.maxLevels;  lvl++)
        {
            all_score += Mathf.RoundToInt(instance.GetTime(_chapter, lvl) * 100.0f);
        }
        return all_score;
    }

    /// <summary>
    /// Raises each chapter's stored score to the value recomputed from level times, but never
    /// lowers it. Saving is optional.
    /// </summary>
    public void UpdateScoresInSaveGame(bool writeSavegame = false)
    {
        // run through all chapters
        for (var chapter = 1; chapter <= maxChapters; chapter++)
        {
            var chap = GetChapterSet(chapter);
            var all_score = ChapterAllScore(chapter);

            if (chap.score < all_score)
            {
                chap.score = all_score;
            }
        }

        if (writeSavegame)
        {
            WriteSaveGame();
        }
    }

    /// <summary>
    /// Unlike UpdateScoresInSaveGame, this overwrites the chapter score even when the new value is
    /// lower.
    /// </summary>
    public void UpdateScoresInChapterX(int _chapter, bool writeSavegame = false)
    {
        var chap = GetChapterSet(_chapter);
        chap.score = ChapterAllScore(_chapter);
        if (writeSavegame)
        {
            WriteSaveGame();
        }
    }

    /// <summary>
    /// Shows the analytics popup only if the question has not been asked yet. Nothing here marks it
    /// as asked; SetAnalyticsAsked does that.
    /// </summary>
    public void RequestAnalyticsPermission()
    {
        if (currentSaveDataContainer.settingsSaveData.askedForAnalytics)
        {
            return;
        }

        MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.ANALYTICS, true);
    }

    /// <summary>
    /// Goes through outfit indices 0 to GetOutfitCount() − 1. Outfit 1 is checked for the player's
    /// current team, and every other outfit for team 0. At the first locked outfit it loads the
    /// shop popup scene. If all are owned, it loads nextLevel directly, which is also kept in
    /// levelAfterShopScreen.
    /// </summary>
    public void ShowShopTeaser(string nextLevel)
    {
        levelAfterShopScreen = nextLevel;

        var outfitToCheck = -1;
        for (var outfit = 0; outfit < GetOutfitCount(); outfit += 1)
        {
            if (outfit == 1)
            {
                outfitToCheck = instance.currentTeam;
            }
            else
            {
                outfitToCheck = 0;
            }

            if (!instance.IsOutfitUnlocked(outfitToCheck, outfit))
            {
                Debug.Log("Loading shop screen");
                SoccerUtilities.LoadLevel("ShopPopupScreen");
                return;
            }
        }

        Debug.Log("Loading level after lock screen directly");
        SoccerUtilities.LoadLevel(levelAfterShopScreen);
    }

    public void SetAnalyticsEnabled(bool enabled)
    {
        currentSaveDataContainer.settingsSaveData.analyticsEnabled = enabled;
    }

    public void SetAnalyticsAsked(bool enabled)
    {
        currentSaveDataContainer.settingsSaveData.askedForAnalytics = enabled;
    }

    /// <summary>
    /// Creates, raises or re-targets an achievement, then saves if asked. Example: stored 5 of 10,
    /// then a call with (7, 10) gives progress 7. Stored 7 of 10, then a call with (3, 5) changes
    /// the goal to 5, keeps progress 7, and clamps it to 5.
    /// </summary>
    public void UpdateAchievement(string nID, float nProgress, float nGoal, bool writeSaveGame = true)
    {
        if(GameController.currentGameState == GameState.INGAME)
        {
            // During play with no game time left, updates to these five achievements are ignored.
            if(LevelInformation.instance.GetGametimeSeconds() <= 0)
            {
                if( nID == "99problems" ||
                    nID == "mindthegap" ||
                    nID == "fightbullies" ||
                    nID == "ownrules" ||
                    nID == "luckystrike")
                {
                    return;
                }
            }
        }

        // Changes an existing entry only if the new progress is higher or the goal differs.
        // Identical or lower updates leave it untouched.
        if (currentSaveDataContainer.achievementList.Exists(ach => ach.ID == nID && (ach.Progress < nProgress || ach.Goal != nGoal)))
        {
            var currentAchievement = currentSaveDataContainer.achievementList.Find(ach => ach.ID == nID);

            // A completed worldchampion entry first gets its progress set to the incoming goal
            // before the rest of the update runs.
            if(currentAchievement.ID == "worldchampion" && currentAchievement.Progress == currentAchievement.Goal)
            {
                currentAchievement.Progress = nGoal;   // reset achievement
            }

            if (nProgress > currentAchievement.Progress)
            {
                currentAchievement.Progress = nProgress;
            }

            // in case the game stored a progress within the data that is higher than the goal
            // then the progress is set to the goal.
            currentAchievement.Goal = nGoal;

            if (currentAchievement.Progress > nGoal)
            {
                currentAchievement.Progress = nGoal;
            }
        }
        else if (!currentSaveDataContainer.achievementList.Exists(ach => ach.ID == nID))
        {
            var currentAchievement = new AchievementSaveData(nID, nProgress, nGoal);
            currentSaveDataContainer.achievementList.Add(currentAchievement);
        }

        if (writeSaveGame)
        {
            WriteSaveGame();
        }
    }

    /// <summary>
    /// Outfit 1 is owned per team, so it is looked up under the given team. Every other outfit is
    /// looked up under team 0. The team argument is therefore ignored for any outfit other than 1.
    /// </summary>
    public bool IsOutfitUnlocked(int team, int outfit)
    {
        CostumeSaveData searchResult = null;
        TeamSaveData searchTeamResult;
        if(outfit == 1)
        {
            searchTeamResult = instance.currentSaveDataContainer
        .teamData.Find(tsd => tsd.ID == team);
        }
        else
        {
            searchTeamResult = instance.currentSaveDataContainer
        .teamData.Find(tsd => tsd.ID == 0);
        }

       

        if (searchTeamResult != null)
        {
            searchResult = searchTeamResult.boughtCostumes.Find(csd => csd.id == outfit);
        }

        if (searchResult == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A ball with no record counts as not used.
    /// </summary>
    public static bool WasBallAlreadyUsed(int ballId)
    {
        var result = instance.currentSaveDataContainer.ballUsedList.Find(osd => osd.ID == ballId);

        if(result != null)
        {
            return result.isUsed;
        }

        return false;
    }

    /// <summary>
    /// Marks an existing record as used, or adds a new record. Only the new-record branch writes
    /// the save.
    /// </summary>
    public static void SetBallUsedForFree(int ballId)
    {
        var result = instance.currentSaveDataContainer.ballUsedList.Find(osd => osd.ID == ballId);

        if(result != null)
        {
            result.isUsed = true;

            return;
        }

        var ballUsedSaveData = new BallUsedForFreeSaveData(ballId, true);
        instance.currentSaveDataContainer.ballUsedList.Add(ballUsedSaveData);

        instance.WriteSaveGame();
    }

    /// <summary>
    /// An unknown achievement id gives progress 0 here and goal 0 in GetAchievementGoal.
    /// </summary>
    public float GetAchievementProgress(string nID)
    {
        var achievementResult = currentSaveDataContainer.achievementList.Find(ach => ach.ID == nID);
        return achievementResult != null ? achievementResult.Progress : 0.0f;
    }

    public float GetAchievementGoal(string nID)
    {
        var achievementResult = currentSaveDataContainer.achievementList.Find(ach => ach.ID == nID);
        return achievementResult != null ? achievementResult.Goal : 0;
    }

    /// <summary>
    /// Writes the save only when the stored progress actually changes. Unknown ids are ignored.
    /// </summary>
    public static void SaveAchievementProgress(string nID, float nProgress)
    {
        var achievementResult = instance.currentSaveDataContainer.achievementList.Find(ach => ach.ID == nID);

        if (achievementResult != null && achievementResult.Progress != nProgress)
        {
            achievementResult.Progress = nProgress;
            instance.WriteSaveGame();
        }
    }

    /// <summary>
    /// A level counts as unlocked when any save entry exists for it, whatever its cups or time.
    /// </summary>
    public bool CheckLevelUnlockStatus(int _chapter, int _id)
    {
        return currentSaveDataContainer.levelSaveData.Exists(lvl => lvl.chapter == _chapter && lvl.id == _id);
    }

    /// <summary>
    /// Adds a blank entry with 0 cups and 0 time. It does nothing if the level is already unlocked.
    /// </summary>
    public void UnlockLevel(int _chapter, int _id, bool writeSaveGame = true)
    {
        if (!CheckLevelUnlockStatus(_chapter, _id))
        {
            var lvlSave = new LevelSaveData();
            lvlSave.chapter = _chapter;
            lvlSave.id = _id;
            lvlSave.cups = 0;
            lvlSave.time = 0.0f;
            currentSaveDataContainer.levelSaveData.Add(lvlSave);

            if (writeSaveGame)
            {
                WriteSaveGame();
            }
        }
    }

    /// <summary>
    /// Unlocks the next level in the current chapter. Nothing happens on the last level, so it
    /// never rolls over into the next chapter.
    /// </summary>
    public void UnlockNextLevel()
    {
        if (currentLevel < maxLevels)
        {
            UnlockLevel(currentChapter, currentLevel + 1, true);
        }
    }

    /// <summary>
    /// A chapter counts as unlocked when its level 1 is unlocked.
    /// </summary>
    public bool CheckChapterUnlockStatus(int _chapter)
    {
        return currentSaveDataContainer.levelSaveData.Exists(lvl => lvl.chapter == _chapter && lvl.id == 1);
    }

    /// <summary>
    /// Returns the level before the first locked one, so 0 means the chapter has no unlocked level.
    /// When every level up to maxLevels is unlocked it returns -1, not maxLevels. Example: levels 1
    /// to 3 unlocked gives 3; all 10 unlocked gives -1.
    /// </summary>
    public int GetLastUnlockedLevel(int _chapter)
    {
        for (var lvl = 1; lvl <= maxLevels; lvl++)
        {
            if (!CheckLevelUnlockStatus(_chapter, lvl))
            {
                return lvl - 1;
            }
        }

        return -1;
    }

    /// <summary>
    /// A non-zero saved time is what marks a level as completed; cups are not checked.
    /// </summary>
    public bool IsLevelCompleted(int _chapter, int _level)
    {
        return currentSaveDataContainer.levelSaveData.Exists(lvl => lvl.chapter == _chapter && lvl.id == _level && lvl.time != 0.0f);
    }

    /// <summary>
    /// Returns the chapter before the first locked one, or maxChapters when all are unlocked.
    /// </summary>
    public int GetLastUnlockedChapter()
    {
        for (var chapter = 1; chapter <= maxChapters; chapter++)
        {
            if (!CheckChapterUnlockStatus(chapter))
            {
                return chapter - 1;
            }
        }

        return maxChapters;
    }

    /// <summary>
    /// Fixes up unlocks after a sync. In a partly unlocked chapter, the level after the last
    /// unlocked one is unlocked. When a chapter is fully unlocked, the first level of the next
    /// chapter is unlocked, as long as it is missing and the next chapter is within _maxChapter. A
    /// result of 0 changes nothing.
    /// </summary>
    public void UnlockAfterhighscoreSync(int _maxChapter)
    {
        for (var chapter = 1; chapter <= _maxChapter; chapter++)
        {
            var lvl = GetLastUnlockedLevel(chapter);
            if (lvl > 0) // we have a chapter but none was fully completed
            {
                SaveLevel(chapter, lvl + 1, 0, 0.0f);
            }
            else if (lvl == -1 && !CheckChapterUnlockStatus(chapter + 1) && chapter < _maxChapter)
            {
                // do not unlock chapter if it is not available
                // this would otherwise lead to a locked chapter
                // but the user would always have a ticket to another chapter
                SaveLevel(chapter + 1, 1, 0, 0.0f);
            }
        }

        WriteSaveGame();
    }


    /// <summary>
    /// Replaces any existing entry for the level with a fresh one, so there is never more than one
    /// entry per chapter and level. It then saves and refreshes the cached cup totals.
    /// </summary>
    public void SaveLevel(int _chapter, int _id, int _cups, float _time)
    {
        if (CheckLevelUnlockStatus(_chapter, _id))
        {
            RemoveSavedLevel(_chapter, _id);
        }

        var newSaveData = new LevelSaveData();
        newSaveData.chapter = _chapter;
        newSaveData.id = _id;
        newSaveData.cups = _cups;
        newSaveData.time = _time;
        currentSaveDataContainer.levelSaveData.Add(newSaveData);

        WriteSaveGame();

        UpdateCupVars();
    }

    // update cup vars
    private void UpdateCupVars()
    {
        instance.allCups = instance.GetAllCups();
        for (var chap = 0; chap < chapterCups.Length; chap ++)
        {
            chapterCups[chap] = GetChapterCups(chap + 1);
        }
    }

    public void RemoveSavedLevel(int _chapter, int _id)
    {
        var lvl = currentSaveDataContainer.levelSaveData.Find(
            level => level.chapter == _chapter && level.id == _id);
        currentSaveDataContainer.levelSaveData.Remove(lvl);
    }

    /// <summary>
    /// A level with no entry counts as 0 cups.
    /// </summary>
    public int GetCups(int _chapter, int _id)
    {
        var lvl = currentSaveDataContainer.levelSaveData.Find(level => level.chapter == _chapter && level.id == _id);
        return lvl != null ? lvl.cups : 0;
    }

    /// <summary>
    /// Adds up GetCups for level ids 0 to 10 in the given chapter. Missing levels add 0.
    /// </summary>
    private int GetChapterCups(int chapter)
    {
        var ret = 0;
        for (var lvl = 0; lvl <= 10; lvl++)
        {
            ret += instance.GetCups(chapter, lvl);
        }
        return ret;
    }

    public int GetAllCups()
    {
        var ret = 0;
        for (var lvl = 0; lvl <= maxLevels; lvl++)
        {
            for (var chap = 0; chap <= maxChapters; chap++)
            {
                ret += instance.GetCups(chap, lvl);
            }
        }
        return ret;
    }

    public int allCups { get; private set; }

    /// <summary>
    /// Sets the time only when the level already has an entry, but writes the save in either case.
    /// </summary>
    public void SetScoreTime(int _chapter, int _id, float _score)
    {
        var lvl = currentSaveDataContainer.levelSaveData.Find(level => level.chapter == _chapter && level.id == _id);
        if (lvl != null)
        {
            lvl.time = _score;
        }
        WriteSaveGame();
    }

    /// <summary>
    /// A missing level returns 0, the same value that marks an uncompleted level.
    /// </summary>
    public float GetTime(int _chapter, int _id)
    {
        var lvl = currentSaveDataContainer.levelSaveData.Find(level => level.chapter == _chapter && level.id == _id);
        return lvl != null ? lvl.time : 0.0f;
    }

    /// <summary>
    /// Team and coin changes go into the container straight away, so these methods only write the
    /// file.
    /// </summary>
    public void SavePlayerTeam()
    {
        WriteSaveGame();
    }

    public void SavePlayerCoins()
    {
        WriteSaveGame();
    }

    /// <summary>
    /// Each setter updates the in-memory flag and the saved setting together, then saves.
    /// </summary>
    public void SetMusicEnabled(bool state)
    {
        musicEnabled = state;
        currentSaveDataContainer.settingsSaveData.musicEnabled = state;
        WriteSaveGame();
    }

    public void SetSoundEnabled(bool state)
    {
        soundEnabled = state;
        currentSaveDataContainer.settingsSaveData.soundEnabled = state;
        WriteSaveGame();
    }

    public void SetVibrationEnabled(bool state)
    {
        vibrationEnabled = state;
        currentSaveDataContainer.settingsSaveData.vibrationEnabled = state;
        WriteSaveGame();
    }

    public static void InstLivetile()
    {
    }

    /// <summary>
    /// Only true does anything; passing false never turns ads back on. Ads are hidden and disposed
    /// first, then the flag is stored and optionally saved. OnAdsDisable is raised last, without a
    /// null check.
    /// </summary>
    public void SetAdsAway(bool state, bool writeSavegame = true)
    {
        if (state)
        {
            SetAdsVisible(false);
            AdManager.Instance.Dispose();
            adsAway = state;
            currentSaveDataContainer.settingsSaveData.adsAway = true;
            if (writeSavegame)
            {
                WriteSaveGame();
            }
            OnAdsDisable();
        }
    }

    public bool GetAdsAwayStatus()
    {
        return true;
    }

    /// <summary>
    /// Read-only view of the saved liked flag. SetLikedUs can only ever set it to true.
    /// </summary>
    public bool GetLikedUsStatus
    {
        get { return currentSaveDataContainer.settingsSaveData.likedUs; }
    }

    public void SetLikedUs(bool _value)
    {
        if (_value)
        {
            currentSaveDataContainer.settingsSaveData.likedUs = _value;
            WriteSaveGame();
        }
    }

    /// <summary>
    /// Logs the button press, marks the player as liked, opens the external page, and then grants
    /// and saves 100 coins. Nothing here stops the coins from being granted again on another call.
    /// </summary>
    public static void FacebookLikedUs()
    {
        AnalyticsManager.Instance.LogEvent("LIKE_US_ON_FACEBOOK_BUTTON_PRESSED");
        instance.SetLikedUs(true);
        Application.OpenURL("https://www.facebook.com/examplestudio");
        instance.PlayerCoins += 100;
        instance.SavePlayerCoins();
    }

    public bool AnalyticsUsedGamePad
    {
        get
        {
            return currentSaveDataContainer.playerSaveData.usedGamepad;
        }
        set
        {
            currentSaveDataContainer.playerSaveData.usedGamepad = value;
        }
    }

    /// <summary>
    /// Writes the whole container to saveGamePath. All persistence in this class goes through this
    /// method.
    /// </summary>
    public void WriteSaveGame()
    {
        SaveDataController.Instance.Save(currentSaveDataContainer, saveGamePath);
    }

    /// <summary>
    /// Configures the ad backend keys, registers the controller as ad delegate and initialises the
    /// manager. If no ad is showing, it requests one and shows it with a resize, so cameras and the
    /// ad height get updated. ResizeGame calls this again after disposing the old ad.
    /// </summary>
    public static void InitAd()
    {
        AdManager.Instance.SetBackendData("MyAds01", "admob.banner.id", "YOUR_BANNER_AD_UNIT_ID", Platform.ANDROID);
        AdManager.Instance.SetBackendData("MyAds01", "admob.leaderboard.id", "YOUR_BANNER_AD_UNIT_ID", Platform.ANDROID);
        AdManager.Instance.SetBackendData("MyAds01", "admob.border.enabled", "true");
        AdManager.Instance.SetBackendData("MyAds01", "admob.dfp.enabled", "true");
        AdManager.Instance.SetBackendData("MyAds01", "admob.border.colorARGB", "0xFF000000");
        AdManager.Instance.AddDelegate(GameController.instance);
        AdManager.Instance.Init();

        if (!AdManager.Instance.GetAdVisibility(null))
        {
            AdManager.Instance.RequestAd(null);
            SetAdsVisible(true, true);
        }
    }

    /// <summary>
    /// These three forwarders do nothing when useAchievements is false.
    /// </summary>
    public static void UpdateLocalAchievementProgress(string _achievementName, float _progressData)
    {
        if (instance.useAchievements)
        {
            AchievementsController.instance.UpdateLocalAchievementProgress(_achievementName,
                _progressData);
        }
    }

    public static void UpdateLocalAchievementProgressDirect(string _achievementName, float _directProgress)
    {
        if (instance.useAchievements)
        {
            AchievementsController.instance.UpdateLocalAchievementProgressDirect(_achievementName,
                _directProgress);
        }
    }

    public static void SaveAchievementsToSaveGame()
    {
        if (instance.useAchievements)
        {
            AchievementsController.SaveAchievementsToSaveGame();
        }
    }

    /// <summary>
    /// Stores the outfit under the given team, creating the team record if needed, then saves.
    /// IsOutfitUnlocked only looks under team 0 for outfits other than 1, so the team passed here
    /// has to match that rule.
    /// </summary>
    public void UnlockOutfit(int team, int outfit)
    {
        var currentTeam = instance.currentSaveDataContainer
            .teamData.Find(tsd => tsd.ID == team);

        if (currentTeam == null)
        {
            currentTeam = new TeamSaveData(team);
            currentTeam.boughtCostumes.Add(new CostumeSaveData(outfit));
            instance.currentSaveDataContainer.teamData.Add(currentTeam);
        }
        else
        {
            currentTeam.boughtCostumes.Add(new CostumeSaveData(outfit));
        }
        
        WriteSaveGame();
    }

    /// <summary>
    /// Pauses the level. ReleaseTimeAndEnableElements undoes this by restoring the level's previous
    /// state.
    /// </summary>
    public static void StopTimeAndDisableElements()
    {
        LevelController.SetState(LevelState.PAUSE);
    }

    public static void ReleaseTimeAndEnableElements()
    {
        LevelController.SetLastState();
    }

    public bool onForceRequestClicked()
    {
        return DialogManager.Instance.RequestDialog(DialogManager.RequestType.DIALOG_REQUEST_TYPE_FORCED, "MyRateMe");
    }

    public void onCustomRequestClicked()
    {
        DialogManager.Instance.RequestDialog(DialogManager.RequestType.DIALOG_REQUEST_TYPE_CUSTOM, "MyRateMe");
    }

    public bool onDefaultRequestClicked()
    {
        return DialogManager.Instance.RequestDialog(DialogManager.RequestType.DIALOG_REQUEST_TYPE_DEFAULT, "MyRateMe");
    }

    /// <summary>
    /// Re-enables buttons after any dialog. If the rate dialog was answered during play, the paused
    /// level resumes.
    /// </summary>
    public void OnDialogButtonPressed(string moduleId, int buttonNumber)
    {
        ButtonBase.buttonsAllowed = true;
        if (moduleId == "MyRateMe" && currentGameState == GameState.INGAME)
        {
            ReleaseTimeAndEnableElements();
        }
    }

    /// <summary>
    /// Item information is always requested. Restoring earlier transactions is requested only when
    /// purchasing is available.
    /// </summary>
    public void OnInAppPurchaseAvailable(string moduleIdentifier, bool inAppPurchaseAvailable)
    {
        BillingManager.Instance.RequestItemInformation(moduleIdentifier);
        iapAvailable = inAppPurchaseAvailable;
        if (inAppPurchaseAvailable)
        {
            BillingManager.Instance.RequestRestoreTransactions("MyBillingModule");
        }
    }

    /// <summary>
    /// Raises the success event, grants the item, then shows an ad again when the purchase was not
    /// ad removal and ads are still active but hidden.
    /// </summary>
    public void OnPurchaseSuccess(string moduleIdentifier, string itemId)
    {
        BillingOnPurchaseSuccess();

        ItemPurchaseAndRestore(itemId);

        if (itemId != "com.hg.spsfootball.removeads")
        {
            if (!GameController.adsAway && !AdManager.Instance.GetAdVisibility(null))
            {
                AdManager.Instance.RequestAd(null);
                SetAdsVisible(true, true);
            }
        }

        InstLivetile();
    }

    public void OnPurchaseRestored(string moduleIdentifier, string itemId)
    {
        ItemPurchaseAndRestore(itemId);

        InstLivetile();
    }

    /// <summary>
    /// Shared by purchases and restores. The four coin packages add 500, 2700, 5000 and 12500
    /// coins, each saved at once, and the ad-removal item calls SetAdsAway. Any item, known or
    /// unknown, resets the extra-time counter.
    /// </summary>
    private void ItemPurchaseAndRestore(string _itemIdentifier)
    {
        if(_itemIdentifier == "com.hg.spsfootball.coinpackage01")
        {
            instance.PlayerCoins += 500;
            instance.SavePlayerCoins();
        }
        else if(_itemIdentifier == "com.hg.spsfootball.coinpackage02")
        {
            instance.PlayerCoins += 2700;
            instance.SavePlayerCoins();
        }
        else if(_itemIdentifier == "com.hg.spsfootball.coinpackage03")
        {
            instance.PlayerCoins += 5000;
            instance.SavePlayerCoins();
        }
        else if(_itemIdentifier == "com.hg.spsfootball.coinpackage04")
        {
            instance.PlayerCoins += 12500;
            instance.SavePlayerCoins();
        }
        else if (_itemIdentifier == "com.hg.spsfootball.removeads")
        {
            SetAdsAway(true);
        }
        
        ExtraTimeController.ResetCounter();
    }

    /// <summary>
    /// After a failed purchase the failure event is raised, and a hidden ad is shown again unless
    /// ads were removed. This path shows the ad without the resize pass.
    /// </summary>
    public void OnPurchaseFailure(string moduleIdentifier, string itemId, BillingManager.Error error)
    {
        Debug.Log("PurchaseFailure");
        BillingOnPurchaseFailure();

        if (!adsAway)
        {
            if (!AdManager.Instance.GetAdVisibility(null))
            {
                AdManager.Instance.RequestAd(null);
                SetAdsVisible(true);
            }
        }
    }

    /// <summary>
    /// Only logs each item's id, name, price and consumable flag; nothing is stored.
    /// </summary>
    public void OnReceivedProductInformation(string moduleIdentifier)
    {
        var items = BillingManager.Instance.GetAvailableItems(moduleIdentifier);

        foreach (var item in items.Values)
        {
            Debug.Log("Item: " + item.getItemIdentifier());
            Debug.Log("    Name: " + item.getItemName());
            Debug.Log("    Price: " + item.getItemPrice());
            Debug.Log("    Consumable: " + item.getIsConsumeable());
        }
    }

    /// <summary>
    /// From the MoreGames scene, loads the scene with the next build index.
    /// </summary>
    public void OnPlayButtonClicked(string moduleIdentifier)
    {
        if (Application.loadedLevelName == "MoreGames")
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    /// <summary>
    /// Updated only by SetAdsVisible with resize set.
    /// </summary>
    private float adHeight;

    public float GetAdHeight()
    {
        return adHeight;
    }

    public void OnAdReceived(string moduleIdentifier)
    {
    }

    public void OnAdFailed(string moduleIdentifier, AdManager.Error errorCode)
    {
    }

    public void OnPresentAd(string moduleIdentifier)
    {
    }

    public void OnAdDismissed(string moduleIdentifier)
    {
    }

    public void OnLeaveApplication(string moduleIdentifier)
    {
    }

    private bool adRemoveButtonBlocked = false;

    /// <summary>
    /// Opens the coin shop popup when a menu is active and the button is not blocked. Request code
    /// 2 sets the shop's scroll index to -1.
    /// </summary>
    public void OnRemoveAdButtonPressed(string moduleIdentifier)
    {
        if (MenuControllerParent.currentMenuController != null && !AdRemoveButtonBlocked)
        {
            SetScrollToItemCoinShop(2);
            MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.COINSHOP, true);
        }
    }

    public bool AdRemoveButtonBlocked
    {
        get
        {
            return adRemoveButtonBlocked;
        }
        set
        {
            adRemoveButtonBlocked = value;
        }
    }

    /// <summary>
    /// Always sets the ad visibility. With resize set, it also reads the ad height into adHeight,
    /// lets every CameraAdCheck adjust, raises OnResize if anyone subscribed, and applies new
    /// camera borders when a NormalCamera exists.
    /// </summary>
    public static void SetAdsVisible(bool visible, bool resize = false)
    {
        AdManager.Instance.SetAdVisibility(visible, null);

        if (resize)
        {
            instance.adHeight = AdManager.Instance.GetAdDimension(null).y;
            instance.CheckAllCamsForAds();
            if (OnResize != null)
            {
                OnResize();
            }
            if (NormalCamera.instance != null)
            {
                NormalCamera.ApplyNewScreenBorders();
            }
        }
    }
}
