/*
 * Base class for menu controllers. It manages a stack of modal popups and moves a button highlight
 * with a gamepad or keyboard. PopupSetup instantiates each assigned popup prefab into arrays
 * indexed by MenuPopup and hides it. ShowPopup pushes a popup onto popupHierarchy and plays it in.
 * CloseLastPopup plays the top popup out, pops it and reshows the one beneath. Each frame Update
 * detects the input mode, forwards navigation to ISelectableButton components, then runs popup
 * handling, or the subclass's MenuRoomStateUpdate when no popup is open. The static
 * currentMenuController and inTransition let other code reach the active controller and hold off
 * input while a close animation plays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Subclasses supply background button toggling, menu-room updates and the first menu selection. An
/// override of Start that skips base.Start leaves popupInstance, popupScript and lastSelectedObject
/// unallocated, and every popup method indexes them.
/// </summary>
public abstract class MenuControllerParent : MonoBehaviour
{
    /// <summary>
    /// Active controller read by the static members below; within this class it is only ever
    /// cleared, in OnDestroy.
    /// </summary>
    public static MenuControllerParent currentMenuController = null;

    /// <summary>
    /// Reads false when no controller exists, but the setter writes through currentMenuController
    /// and so needs it to be non-null.
    /// </summary>
    public static bool inTransition
    {
        get
        {
            if(currentMenuController != null)
            {
                return currentMenuController.g_inTransition;
            }

            return false;
        }
        set
        {
            currentMenuController.g_inTransition = value;
        }
    }

    public PurchasePlusButton coinShopButton { get; protected set; }

    /// <summary>
    /// Per-instance backing value for the static inTransition, so it goes away with the controller.
    /// </summary>
    protected bool g_inTransition = false;

    /// <summary>
    /// Size of the popup arrays: the count of MenuPopup names minus one, so adding an enum value
    /// grows popupInstance and popupScript without other changes.
    /// </summary>
    private int popupCount
    {
        get
        {
            return Enum.GetNames(typeof(MenuPopup)).Length - 1;
        }
    }

    [SerializeField]
    private GameObject menuConsistentGUIHolderPrefab;

    protected GameObject coinDisplay;
    protected GameObject cupDisplay;

    [SerializeField]
    private GameObject popupCoinShopPanelPrefab;
    [SerializeField]
    private GameObject popupHighscorePanelPrefab;
    [SerializeField]
    private GameObject popupOptionsTouchPrefab;
    /// <summary>
    /// Variants without vibration controls, chosen in PopupSetup when GameController reports that
    /// vibration cannot be used.
    /// </summary>
    [SerializeField]
    private GameObject popupOptionsTouchPrefabNoVib;
    [SerializeField]
    private GameObject popupOptionsGamepadPrefab;
    [SerializeField]
    private GameObject popupOptionsGamepadPrefabNoVib;
    [SerializeField]
    private GameObject popupGamepadSensitivityPrefab;
    [SerializeField]
    private GameObject popupGamepadInfoPrefab;
    [SerializeField]
    private GameObject popupKeyboardInfoPrefab;
    [SerializeField]
    private GameObject popupAnalyticsPrefab;
    [SerializeField]
    private GameObject popupNotEnoughMoneyPrefab;
    [SerializeField]
    private GameObject popupTutorialPrefab;
    [SerializeField]
    private GameObject popupSocialPrefab;

    /// <summary>
    /// Parallel arrays indexed by (int)MenuPopup; a slot stays null when its prefab is not
    /// assigned, and the Disable methods and GetPopupInstance index them without checking.
    /// </summary>
    protected GameObject[] popupInstance;
    protected PopupBase2[] popupScript;

    /// <summary>
    /// Object currently highlighted by gamepad or keyboard; its ISelectableButton is cached in
    /// selectedObjectButtonInterface, and the two are changed together.
    /// </summary>
    public GameObject selectedObject;
    /// <summary>
    /// Target chosen by a direction release in CheckKeyNavigation; set back to null once it is
    /// applied or rejected.
    /// </summary>
    public GameObject nextSelect;
    protected ISelectableButton selectedObjectButtonInterface;

    /// <summary>
    /// True while the tutorial popup is open; BuyingPopupEndAction does not restore the HUD or time
    /// while it is set.
    /// </summary>
    public bool tutorialOpened = false;

    /// <summary>
    /// Stack of open popups; the last entry is the one shown and is what currentPopupOpened
    /// returns.
    /// </summary>
    protected List<MenuPopup> popupHierarchy = new List<MenuPopup>();
    /// <summary>
    /// Selection saved per stack depth when a popup is pushed and restored when the popup above it
    /// closes; Start allocates four slots.
    /// </summary>
    public GameObject[] lastSelectedObject;

    /// <summary>
    /// Input modes detected so far; key navigation runs only while at least one of them is true.
    /// </summary>
    protected bool gamePadConnected = false;
    protected bool usingKeyboard = false;

    /// <summary>
    /// Social buttons inside the highscore popup, looked up on first use and cached after that.
    /// </summary>
    private ButtonBase buttonSocialHighscore;
    private ButtonBase buttonSocialAchievements;

    [SerializeField]
    protected AudioClip buttonSoundPositive;
    [SerializeField]
    protected AudioClip buttonSoundNegative;

    private bool isVibrationSupportedOnThisDevice;

    /// <summary>
    /// Delay read by the coroutine on every frame it waits, so a second call before the first
    /// finishes changes the wait for both.
    /// </summary>
    private float currentInTransitionTime;

    /// <summary>
    /// Values double as indexes into popupInstance and popupScript, so their order matters. NONE
    /// marks an empty hierarchy, and None is an alias with the same value.
    /// </summary>
    public enum MenuPopup
    {
        COINSHOP,
        HIGHSCORE,
        OPTIONSGAMEPAD,
        OPTIONSTOUCH,
        GAMEPADINFO,
        KEYBOARDINFO,
        ANALYTICS,
        NOTENOUGHMONEY,
        TUTORIAL,
        SOCIAL,
        GamepadSensitivity,
        QUITQUESTION,
        GAMEPADFORCE,
        NONE
        , None = NONE
    }

    /// <summary>
    /// Returns null for a popup whose prefab was not assigned.
    /// </summary>
    public GameObject GetPopupInstance(MenuPopup popupToReturn)
    {
        return popupInstance[(int)popupToReturn];
    }

    /// <summary>
    /// Must run before any popup is shown, since the other popup methods index the arrays allocated
    /// here.
    /// </summary>
    private void PopupSetup()
    {
        isVibrationSupportedOnThisDevice = GameController.canUseVibrationOnThisAndroidVersion;
        popupInstance = new GameObject[popupCount];
        popupScript = new PopupBase2[popupCount];

        // The coin shop instance is created at the origin and, unlike the other popups here, is
        // not parented to this controller.
        if (popupCoinShopPanelPrefab != null)
        {
            popupInstance[(int)MenuPopup.COINSHOP] = (GameObject)Instantiate(popupCoinShopPanelPrefab, Vector3.zero, Quaternion.identity);
        }
        if (popupHighscorePanelPrefab != null)
        {
            popupInstance[(int)MenuPopup.HIGHSCORE] = (GameObject)Instantiate(popupHighscorePanelPrefab);
            popupInstance[(int)MenuPopup.HIGHSCORE].transform.parent = transform;
            popupInstance[(int)MenuPopup.HIGHSCORE].transform.localScale = new Vector3(0.85f, 0.85f, 1f);
        }
        if (popupOptionsGamepadPrefab != null)
        {
            // The no-vibration prefab is used only when the vibration prefab field is also
            // assigned, because the outer check tests that field.
            if (isVibrationSupportedOnThisDevice)
            {
                popupInstance[(int)MenuPopup.OPTIONSGAMEPAD] = (GameObject)Instantiate(popupOptionsGamepadPrefab);
            }
            else
            {
                popupInstance[(int)MenuPopup.OPTIONSGAMEPAD] = (GameObject)Instantiate(popupOptionsGamepadPrefabNoVib);
            }
            popupInstance[(int)MenuPopup.OPTIONSGAMEPAD].transform.parent = transform;
        }
        if (popupOptionsTouchPrefab != null)
        {
            if (isVibrationSupportedOnThisDevice)
            {
                popupInstance[(int)MenuPopup.OPTIONSTOUCH] = (GameObject)Instantiate(popupOptionsTouchPrefab);
            }
            else
            {
                popupInstance[(int)MenuPopup.OPTIONSTOUCH] = (GameObject)Instantiate(popupOptionsTouchPrefabNoVib);
            }
            popupInstance[(int)MenuPopup.OPTIONSTOUCH].transform.parent = transform;
        }
        if (popupGamepadSensitivityPrefab != null)
        {
            popupInstance[(int)MenuPopup.GamepadSensitivity] = (GameObject)Instantiate(popupGamepadSensitivityPrefab);
            popupInstance[(int)MenuPopup.GamepadSensitivity].transform.parent = transform;

            Debug.Log("Created Gamepad sensitivity, instance is: " + popupInstance[(int)MenuPopup.GamepadSensitivity]);
        }
        if (popupKeyboardInfoPrefab != null)
        {
            popupInstance[(int)MenuPopup.KEYBOARDINFO] = (GameObject)Instantiate(popupKeyboardInfoPrefab);
            popupInstance[(int)MenuPopup.KEYBOARDINFO].transform.parent = transform;
        }
        if (popupGamepadInfoPrefab != null)
        {
            popupInstance[(int)MenuPopup.GAMEPADINFO] = (GameObject)Instantiate(popupGamepadInfoPrefab);
            popupInstance[(int)MenuPopup.GAMEPADINFO].transform.parent = transform;
        }
        if (popupAnalyticsPrefab != null)
        {
            popupInstance[(int)MenuPopup.ANALYTICS] = (GameObject)Instantiate(popupAnalyticsPrefab);
            popupInstance[(int)MenuPopup.ANALYTICS].transform.parent = transform;
        }
        if (popupNotEnoughMoneyPrefab != null)
        {
            popupInstance[(int)MenuPopup.NOTENOUGHMONEY] = (GameObject)Instantiate(popupNotEnoughMoneyPrefab);
            popupInstance[(int)MenuPopup.NOTENOUGHMONEY].transform.parent = transform;
        }
        if (popupTutorialPrefab != null)
        {
            popupInstance[(int)MenuPopup.TUTORIAL] = (GameObject)Instantiate(popupTutorialPrefab);
            popupInstance[(int)MenuPopup.TUTORIAL].transform.parent = transform;
        }
        if (popupSocialPrefab != null)
        {
            popupInstance[(int)MenuPopup.SOCIAL] = (GameObject)Instantiate(popupSocialPrefab);
            popupInstance[(int)MenuPopup.SOCIAL].transform.parent = transform;
        }

        // Caches each instance's PopupBase2 and deactivates every created popup, so all start
        // closed until EnablePopup activates them.
        for (int i = 0; i < popupInstance.Length; i++)
        {
            if (popupInstance[i] != null)
            {
                popupScript[i] = popupInstance[i].GetComponent<PopupBase2>();
                popupInstance[i].SetActive(false);
            }
        }
    }

    protected virtual void Start()
    {
        // Popups are built first, so the arrays exist before the GUI holder and any subclass code
        // that runs after base.Start.
        PopupSetup();

        GameObject guiHolder = (GameObject)Instantiate(menuConsistentGUIHolderPrefab);

        guiHolder.transform.parent = transform;

        // In the menu, both displays come from the instantiated GUI holder. Elsewhere, the coin
        // display and its plus button come from the parent's HUD, and only the cup display comes
        // from the holder.
        if (GameController.currentGameState == GameState.MENU)
        {
            coinDisplay = guiHolder.transform.FindChild("CoinDisplay").gameObject;
            cupDisplay = guiHolder.transform.FindChild("CupDisplay").gameObject;
        }
        else
        {
            coinDisplay = transform.parent.FindChild("HudElements/CoinDisplayHolder/CoinDisplay").gameObject;

            coinShopButton = coinDisplay.transform.FindChild("CoinDisplayLeftPartHolder/CoinDisplayLeftPart/CoinPlus").GetComponent<PurchasePlusButton>();

            cupDisplay = guiHolder.transform.FindChild("CupDisplay").gameObject;
        }

        // In the menu branch the plus button has not been looked up yet, so it is found under the
        // coin display here.
        if (coinShopButton == null)
        {
            coinShopButton = coinDisplay.transform.FindChild("CoinDisplayLeftPartHolder/CoinDisplayLeftPart/CoinPlus").GetComponent<PurchasePlusButton>();
        }

        // Indexed by popupHierarchy.Count in ShowPopup, so ShowPopup must not run before Start has
        // allocated it.
        lastSelectedObject = new GameObject[4];
    }

    private void OnDestroy()
    {
        // Clears the static reference so that inTransition reads false once this controller is
        // gone.
        currentMenuController = null;
    }

    protected virtual void Update()
    {
        // Input-mode checks run before navigation, so a newly detected gamepad or keyboard gets
        // its first selection in the same frame. After that, exactly one of popup handling or room
        // handling runs.
        CheckForGamepadState();
        CheckForKeyboardState();
        KeyNavigation();

        if (currentPopupOpened != MenuPopup.NONE)
        {
            PopupStateUpdate();
        }
        else
        {
            MenuRoomStateUpdate();
        }
    }

    protected abstract void MenuRoomStateUpdate();

    /// <summary>
    /// Method is called when Popup for highscore is disabled by default
    /// </summary>
    public void DisableHighscorePanel()
    {
        popupInstance[(int)MenuPopup.HIGHSCORE].SetActive(false);
    }

    /// <summary>
    /// Method is called when Popup for coinshop is disabled by default
    /// </summary>
    public void DisableCoinShopPanel()
    {
        // Buying is re-enabled on the active controller's plus button. In game, it is also
        // re-enabled on this controller's button when no ingame menu state is set.
        currentMenuController.coinShopButton.SetButtonBuyingActive(true);

        popupInstance[(int)MenuPopup.COINSHOP].SetActive(false);

        if (GameController.currentGameState == GameState.INGAME)
        {
            if (IngameMenuController.currentIngameMenuState == IngameMenuController.IngameMenuState.NONE)
            {
                coinShopButton.SetButtonBuyingActive(true);
            }

            // Restores the HUD, time and camera scrolling changed when the shop opened in game.
            BuyingPopupEndAction();
        }
    }

    /// <summary>
    /// Method is called when Popup for options is disabled by default
    /// </summary>
    public void DisableOptionsPanel()
    {
        popupInstance[(int)MenuPopup.OPTIONSGAMEPAD].SetActive(false);
        popupInstance[(int)MenuPopup.OPTIONSTOUCH].SetActive(false);
    }

    /// <summary>
    /// Method is called when Popup for keyboard info is disabled by default
    /// </summary>
    public void DisableKeyboardInfoPopup()
    {
        popupInstance[(int)MenuPopup.KEYBOARDINFO].SetActive(false);
    }

    /// <summary>
    /// Method is called when Popup for gamepad info is disabled by default
    /// </summary>
    public void DisableGamepadInfoPopup()
    {
        popupInstance[(int)MenuPopup.GAMEPADINFO].SetActive(false);
    }

    /// <summary>
    /// Method is called when Popup for gamepad sensitivity is disabled by default
    /// </summary>
    public void DisableGamepadSensitivityPopup()
    {
        popupInstance[(int)MenuPopup.GamepadSensitivity].SetActive(false);
    }

    /// <summary>
    /// Method is called when Popup for analytics is disabled by default
    /// </summary>
    public void DisableAnalyticsPopup()
    {
        popupInstance[(int)MenuPopup.ANALYTICS].SetActive(false);
    }
    public void DisableSocialPopup()
    {
        popupInstance[(int)MenuPopup.SOCIAL].SetActive(false);
    }

    public void DisableTutorialPopup()
    {
        // Runs as the close animation's finish callback. CloseLastPopup has already popped the
        // tutorial, so NONE here means no popup remains and the HUD, level state and time are
        // restored.
        if(currentPopupOpened == MenuPopup.NONE)
        {
            // Enable back control when popup menu is closed
            GameController.instance.AdRemoveButtonBlocked = false;

            SoccerUtilities.SetIngameHUDVisibility(true);

            if (LevelController.instance != null)
                LevelController.SetLastState();

            SoccerUtilities.ResumeTime();
        }

        popupInstance[(int)MenuPopup.TUTORIAL].SetActive(false);
    }

    public void DisableNotEnoughMoney()
    {
        // In game, also restores the HUD and time via BuyingPopupEndAction.
        popupInstance[(int)MenuPopup.NOTENOUGHMONEY].SetActive(false);

        if (GameController.currentGameState == GameState.INGAME)
        {
            BuyingPopupEndAction();
        }
    }

    public void SetInTransitionFalseAfterSeconds(float seconds)
    {
        currentInTransitionTime = seconds;
        // The coroutine is started by its name string, so renaming
        // mSetInTransitionFalseAfterSeconds breaks this call without a compile error.
        StartCoroutine("mSetInTransitionFalseAfterSeconds");
    }

    private void SetInTransitionFalse()
    {
        inTransition = false;
    }

    private IEnumerator mSetInTransitionFalseAfterSeconds()
    {
        // Real time is unaffected by Time.timeScale, so the wait still ends while game time is
        // stopped.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < (start + currentInTransitionTime))
        {
            yield return null;
        }
        SetInTransitionFalse();
    }

    private void StartPopupEndAnimation(MenuPopup popup)
    {
        // Input is held off for the length of the popup's scale animation, which then plays
        // backwards and queues the matching Disable method to deactivate the popup when it
        // finishes.
        inTransition = true;

        SetInTransitionFalseAfterSeconds(popupScript[(int)popup].scaleAnimation.duration);

        popupScript[(int)popup].scaleAnimation.PlayReverse();

        // Popups without a case below, such as QUITQUESTION, log an error and pass a null
        // callback.
        EventDelegate.Callback callbackMethod = null;

        switch (popup)
        {
            case MenuPopup.ANALYTICS:
                callbackMethod = DisableAnalyticsPopup;
                break;
            case MenuPopup.COINSHOP:
                callbackMethod = DisableCoinShopPanel;
                break;
            case MenuPopup.GAMEPADINFO:
                callbackMethod = DisableGamepadInfoPopup;
                break;
            case MenuPopup.HIGHSCORE:
                callbackMethod = DisableHighscorePanel;
                break;
            case MenuPopup.KEYBOARDINFO:
                callbackMethod = DisableKeyboardInfoPopup;
                break;
            case MenuPopup.NOTENOUGHMONEY:
                callbackMethod = DisableNotEnoughMoney;
                break;
            case MenuPopup.OPTIONSGAMEPAD:
            case MenuPopup.OPTIONSTOUCH:
                callbackMethod = DisableOptionsPanel;
                break;
            case MenuPopup.TUTORIAL:
                callbackMethod = DisableTutorialPopup;
                break;
            case MenuPopup.SOCIAL:
                callbackMethod = DisableSocialPopup;
                break;
            case MenuPopup.GamepadSensitivity:
                callbackMethod = DisableGamepadSensitivityPopup;
                break;
            default:
                Debug.LogError("Error");
                break;
        }

        popupScript[(int)popup].scaleAnimation.AddOnFinished(callbackMethod);
    }

    private void BuyingPopupEndAction()
    {
        // Undoes the ingame coin shop setup from ShowPopup. It applies IngameMenuController's HUD
        // flags and, when shouldStopTime is set, releases time and resets and re-enables camera
        // scrolling.
        if (!tutorialOpened)
        {
            HUDPanel.SetVisible(IngameMenuController.hudVisible_general, false);
            HUDPanel.SetVisibleCoinShop(IngameMenuController.hudVisible_purchasePlusButton);

            if (IngameMenuController.shouldStopTime)
            {
                GameController.ReleaseTimeAndEnableElements();
                NormalCamera.instance.ResetScrollingTimer();
                NormalCamera.instance.EnableScrolling();
            }
        }
    }

    private void EnablePopup(MenuPopup popupToEnable)
    {
        // PopupStartAction runs before SetActive so that a popup still active from a closing
        // animation restarts its opening animation first.
        PopupStartAction(popupScript[(int)popupToEnable]);
        popupInstance[(int)popupToEnable].SetActive(true);
    }

    public static void OpenCoinshop(bool forceOpen)
    {
        // Groups as (not in transition and (main menu controller or ingame state not FINISH)) or
        // forceOpen, so forceOpen bypasses both the transition lock and the FINISH check.
        if (!inTransition && (currentMenuController is MenuController || IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.FINISH) || forceOpen) 
        {
            currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.COINSHOP);
        }
    }

    private void CheckForGamepadState()
    {
        // Acts only when InputController.useGamepad changes. Connecting selects a first button
        // unless the keyboard already drives selection. Disconnecting drops the highlight unless
        // the keyboard is in use.
        if (!gamePadConnected && InputController.useGamepad)
        {
            gamePadConnected = true;
            if (!usingKeyboard)
            {
                GamepadButtonSelection();
            }
        }
        else if (gamePadConnected && !InputController.useGamepad)
        {
            if (!usingKeyboard && selectedObject != null)
            {
                UnselectCurrentObject();
            }
            gamePadConnected = false;
        }
    }
    private void CheckForKeyboardState()
    {
        // Any arrow key or Return switches to keyboard mode, and this class never sets
        // usingKeyboard back to false.
        if (!usingKeyboard)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow) ||
                Input.GetKeyDown(KeyCode.RightArrow) ||
                Input.GetKeyDown(KeyCode.UpArrow) ||
                Input.GetKeyDown(KeyCode.DownArrow) ||
                Input.GetKeyDown(KeyCode.Return))
            {
                usingKeyboard = true;
                GameController.instance.usingKeyboardToControlMenu = true;

                if (!gamePadConnected)
                {
                    GamepadButtonSelection();
                }
            }
        }
    }

    private void KeyNavigation()
    {
        if (gamePadConnected || usingKeyboard)
        {
            // After checking and indentifying connection gamepad/keyboard we can start
            CheckKeyNavigation();
        }
    }


    protected void CheckKeyNavigation()
    {
        // Each direction check overwrites nextSelect, so when several are released in one frame
        // the last one checked wins. For example, down and left together select the left
        // neighbour.
        if (selectedObject != null)
        {
            if (InputController.ControlDownWasReleased)
            {
                nextSelect = selectedObjectButtonInterface.selectabelButton_nextSelDown;
            }
            if (InputController.ControlUpWasReleased)
            {
                nextSelect = selectedObjectButtonInterface.selectabelButton_nextSelUp;
            }
            if (InputController.ControlRightWasReleased)
            {
                nextSelect = selectedObjectButtonInterface.selectabelButton_nextSelRight;
            }
            if (InputController.ControlLeftWasReleased)
            {
                nextSelect = selectedObjectButtonInterface.selectabelButton_nextSelLeft;
            }

            if (nextSelect != null)
            {
                ISelectableButton interfaceButton = CheckGameObjectForISelectableButtonInterface(nextSelect);

                // Don't select locked levels!
                if (interfaceButton is ButtonLevelSelection &&
                    nextSelect.GetComponent<ButtonLevelSelection>().isLocked)
                {
                    // Returning here also skips the Enter handling for this frame.
                    nextSelect = null;
                    return;
                }

                // The old button is deselected before selectedObject is replaced, then the
                // interface is resolved again so that selectedObject and
                // selectedObjectButtonInterface stay in step.
                selectedObjectButtonInterface.selectabelButton_Selected = false;
                selectedObjectButtonInterface.SelectabelButton_OnButtonGamepadOrKeyboardDeselect();
                selectedObject = nextSelect;
                nextSelect = null;
                selectedObjectButtonInterface = CheckGameObjectForISelectableButtonInterface(selectedObject);
                selectedObjectButtonInterface.selectabelButton_Selected = true;
                selectedObjectButtonInterface.SelectabelButton_OnButtonGamepadOrKeyboardSelect();
            }

            // Enter press and release are forwarded separately, and both can fire in the same
            // frame.
            if (selectedObject != null && InputController.ControlEnterDown)
            {
                selectedObjectButtonInterface.SelectabelButton_OnEnterDown();
            }

            if (selectedObject != null && InputController.ControlEnterUp)
            {
                selectedObjectButtonInterface.SelectabelButton_OnEnterUp();
            }
        }
    }

    protected ISelectableButton CheckGameObjectForISelectableButtonInterface(GameObject goToCheck)
    {
        // Scans the object's components in order and returns the first one that implements
        // ISelectableButton. When none does, it logs an error and returns null.
        MonoBehaviour[] foundScripts = goToCheck.gameObject.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour script in foundScripts)
        {

            if (script is ISelectableButton)
            {
                return (ISelectableButton)script;
            }
        }

        Debug.LogError("The gameobject that is choosen by gamepad/keyboard doesn't implement ISelectableButtonInterface.");
        return null;
    }

    public void SelectGameObject(GameObject objectToSelect)
    {
        // Does not deselect a previous object; GamepadButtonSelection calls UnselectCurrentObject
        // before selection reaches here.
        selectedObjectButtonInterface = CheckGameObjectForISelectableButtonInterface(objectToSelect);
        selectedObject = objectToSelect;
        selectedObjectButtonInterface.selectabelButton_Selected = true;
        selectedObjectButtonInterface.SelectabelButton_OnButtonGamepadOrKeyboardSelect();
    }

    public void UnselectCurrentObject()
    {
        // With nothing selected, only the object reference is cleared.
        if (selectedObjectButtonInterface != null)
        {
            selectedObjectButtonInterface.SelectabelButton_OnButtonGamepadOrKeyboardDeselect();
            selectedObjectButtonInterface.selectabelButton_Selected = false;
            selectedObjectButtonInterface = null;
        }
        selectedObject = null;
    }

    public static MenuPopup currentPopupOpened
    {
        get
        {
            // Reads the active controller's stack, not this instance's. For example, a stack of
            // [COINSHOP, NOTENOUGHMONEY] returns NOTENOUGHMONEY.
            if (currentMenuController.popupHierarchy.Count > 0)
            {
                return currentMenuController.popupHierarchy[currentMenuController.popupHierarchy.Count-1];
            }
            else
            {
                return MenuPopup.NONE;
            }
        }
    }

    private bool CanClosePopupWithBackButton(MenuPopup popupToCheck)
    {
        // Analytics and tutorial ignore the generic back handling; the tutorial closes through its
        // own case in PopupStateUpdate once TutorialPopup reports canBeClosed.
        switch (popupToCheck)
        {
            case MenuPopup.ANALYTICS:
            case MenuPopup.TUTORIAL:
                return false;

            default:
                return true;
        }
    }

    public void ShowPopup(MenuPopup popupType, bool addToHierarchy = true)
    {
        // An options request is mapped to the variant that matches the current input mode.
        if(popupType == MenuPopup.OPTIONSTOUCH && gamePadConnected)
        {
            popupType = MenuPopup.OPTIONSGAMEPAD;
        }
        else if(popupType == MenuPopup.OPTIONSGAMEPAD && !gamePadConnected)
        {
            popupType = MenuPopup.OPTIONSTOUCH;
        }

        // The first popup turns on the overlay and disables the background buttons. Asking again
        // for the popup already on top does nothing.
        if (popupHierarchy.Count == 0)
        {
            OverlayController.SetOverlayEnabled(true);
            DisableBackgroundButtons();
        }
        else if(currentPopupOpened == popupType && addToHierarchy)
        {
            return;
        }
        else
        {
            // The current top popup is animated out but kept in the stack, so closing the new
            // popup later reshows it. With addToHierarchy false, as CloseLastPopup passes when
            // reshowing, this branch also runs for the popup about to be shown.
            CloseLastPopup(false);
        }

        if (addToHierarchy)
        {
            // Saves the selection at the current depth before pushing. Opening from the menu saves
            // the menu selection in slot 0 and brings the count to 1. Opening a second popup then
            // saves the first popup's selection in slot 1. Closing the second pops back to a count
            // of 1, and GamepadButtonSelectionPopup restores slot 1.
            lastSelectedObject[popupHierarchy.Count] = selectedObject;
            popupHierarchy.Add(popupType);
        }


        switch (popupType)
        {
            case MenuPopup.HIGHSCORE:
                EnablePopup(MenuPopup.HIGHSCORE);
                if (GameController.currentGameState == GameState.INGAME)
                {
                    // For example, currentChapter 3 scrolls to item (2*13)-1 = 25.
                    IngameMenuController.instance.highscorePanelScrollSelection.ScrollToItem((((GameController.instance.currentChapter-1)*13)-1),true);
                }
                break;

            case MenuPopup.OPTIONSGAMEPAD:
            case MenuPopup.OPTIONSTOUCH:
                if (gamePadConnected)
                {
                    EnablePopup(MenuPopup.OPTIONSGAMEPAD);
                }
                else
                {
                    EnablePopup(MenuPopup.OPTIONSTOUCH);
                }
                break;

            case MenuPopup.GAMEPADINFO:
                EnablePopup(MenuPopup.GAMEPADINFO);
                // In game with no ingame menu state, the level is paused; CloseLastPopup restores
                // the last level state under the same condition.
                if (GameController.currentGameState == GameState.INGAME
                    && IngameMenuController.currentIngameMenuState == IngameMenuController.IngameMenuState.NONE)
                {
                    LevelController.SetState(LevelState.PAUSE);
                }
                break;

            case MenuPopup.COINSHOP:
                if (GameController.currentGameState == GameState.INGAME)
                {
                    HUDPanel.SetVisibleCoinShop(true);

                    // With an ingame menu state other than NONE, the shop also stops camera
                    // scrolling, stops time if shouldStopTime is set, hides the HUD and disables
                    // the ingame plus button.
                    if (IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.NONE)
                    {
                        NormalCamera.instance.ResetScrollingTimer();
                        NormalCamera.instance.DisableScrolling();

                        if (IngameMenuController.shouldStopTime)
                        {
                            GameController.StopTimeAndDisableElements();
                        }

                        HUDPanel.SetVisible(false, false);
                        IngameMenuController.instance.coinShopButton.SetButtonBuyingActive(false);
                    }
                }
                currentMenuController.coinShopButton.SetButtonBuyingActive(false);
                EnablePopup(MenuPopup.COINSHOP);
                break;

            case MenuPopup.TUTORIAL:
                // Disable back control when popup menu is open
                GameController.instance.AdRemoveButtonBlocked = true;

                // Pauses the HUD, level and time only in game and only outside the PAUSE menu
                // state; DisableTutorialPopup restores them once no popup remains.
                if (GameController.currentGameState == GameState.INGAME
                    && IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.PAUSE)
                {
                    SoccerUtilities.SetIngameHUDVisibility(false);
                    LevelController.SetState(LevelState.PAUSE);
                    SoccerUtilities.StopTime();
                }

                tutorialOpened = true;


                EnablePopup(MenuPopup.TUTORIAL);
                break;

            default:
                EnablePopup(popupType);
                break;
        }

        // Picks the first highlighted button for the popup just shown, or restores the saved one.
        GamepadButtonSelection();
    }

    protected void PopupStateUpdate()
    {
        // Back closes the top popup when allowed and returns, so no per-popup handling runs in the
        // same frame.
        if (InputController.ControlBack && CanClosePopupWithBackButton(currentPopupOpened))
        {
            Audio.PlaySound(buttonSoundPositive);
            CloseLastPopup();
            return;
        }

        switch (currentPopupOpened)
        {
            case MenuPopup.HIGHSCORE:
                // The highscore shortcut presses the social button of whichever panel is active,
                // highscore or achievements.
                if (InputController.MenuHighscoreButton)
                {
                    // Highscore is shown
                    if (popupInstance[(int)MenuPopup.HIGHSCORE].transform.FindChild("HighscorePanel").gameObject.activeInHierarchy == true)
                    {
                        // Get Social Highscore Button
                        if(buttonSocialHighscore == null)
                        {
                            buttonSocialHighscore = popupInstance[(int)MenuPopup.HIGHSCORE].transform.FindChild("HighscorePanel/ButtonHighscore/ButtonHighscoreHSPopup").GetComponent<ButtonBase>();
                        }

                        buttonSocialHighscore.OnEnterDown();
                        buttonSocialHighscore.OnEnterUp();
                    }
                    // Achievement is shown
                    else if (popupInstance[(int)MenuPopup.HIGHSCORE].transform.FindChild("AchievementPanel").gameObject.activeInHierarchy == true)
                    {
                        // Get Social Achievements Button
                        if (buttonSocialAchievements == null)
                        {
                            buttonSocialAchievements = popupInstance[(int)MenuPopup.HIGHSCORE].transform.FindChild("AchievementPanel/ButtonAchievementHolder/ButtonAchievementHSPopup").GetComponent<ButtonBase>();
                        }

                        buttonSocialAchievements.OnEnterDown();
                        buttonSocialAchievements.OnEnterUp();
                    }
                }
                break;

            case MenuPopup.COINSHOP:
                break;

            case MenuPopup.GAMEPADINFO:
                break;

            case MenuPopup.OPTIONSGAMEPAD:
            case MenuPopup.OPTIONSTOUCH:
                // If the input mode changes while options are open, the shown variant no longer
                // matches, so the popup is closed and popped.
                if (gamePadConnected && popupInstance[(int)MenuPopup.OPTIONSTOUCH].activeInHierarchy)
                {
                    CloseLastPopup(true);
                }
                else if (!gamePadConnected && popupInstance[(int)MenuPopup.OPTIONSGAMEPAD].activeInHierarchy)
                {
                    CloseLastPopup(true);
                }
                break;

            case MenuPopup.TUTORIAL:
                if (InputController.ControlBack || InputController.ControlEnterDown)
                {
                    // Back or Enter closes the tutorial only once TutorialPopup allows it.
                    if (popupInstance[(int)MenuPopup.TUTORIAL].GetComponent<TutorialPopup>().canBeClosed)
                    {
                        CloseLastPopup();
                    }
                }
                break;

            default:
                break;
        }
    }

    public void CloseLastPopup(bool removeFromHierarchy = true)
    {
        // With removeFromHierarchy false, the top popup is animated out but stays in the stack, as
        // ShowPopup needs before stacking another popup on it.
        switch (currentPopupOpened)
        {
            case MenuPopup.OPTIONSGAMEPAD:
            case MenuPopup.OPTIONSTOUCH:
                // Animates only when one of the two options variants is actually active.
                if (popupScript[(int)MenuPopup.OPTIONSGAMEPAD].gameObject.activeInHierarchy)
                {
                    StartPopupEndAnimation(currentPopupOpened);
                }
                else if (popupScript[(int)MenuPopup.OPTIONSTOUCH].gameObject.activeInHierarchy)
                {
                    StartPopupEndAnimation(currentPopupOpened);
                }
                break;

            case MenuPopup.GAMEPADINFO:
                StartPopupEndAnimation(currentPopupOpened);

                if (GameController.currentGameState == GameState.INGAME
                    && IngameMenuController.currentIngameMenuState == IngameMenuController.IngameMenuState.NONE)
                {
                    LevelController.SetLastState();
                }
                break;

            case MenuPopup.NOTENOUGHMONEY:
                StartPopupEndAnimation(currentPopupOpened);
                // Not-enough-money is always popped, even when called with false from ShowPopup,
                // so it never stays beneath another popup.
                removeFromHierarchy = true;
                break;


            case MenuPopup.TUTORIAL:
                StartPopupEndAnimation(currentPopupOpened);
                // Clearing this lets BuyingPopupEndAction restore the HUD again.
                tutorialOpened = false;
                break;

            default:
                StartPopupEndAnimation(currentPopupOpened);
                break;
        }

        if (removeFromHierarchy)
        {
            popupHierarchy.RemoveAt(popupHierarchy.Count - 1);
        }

        // An empty stack turns off the overlay, re-enables the background buttons and picks a menu
        // selection. Otherwise, after a pop, the popup now on top is reshown without being pushed
        // again, which also restores its saved selection.
        if (popupHierarchy.Count == 0)
        {
            OverlayController.SetOverlayEnabled(false);
            EnableBackgroundButtons();
            GamepadButtonSelection();
        }
        else if (removeFromHierarchy)
        {
            ShowPopup(currentPopupOpened, false);
        }
    }

    private void PopupStartAction(PopupBase2 popupBase)
    {
        DisableBackgroundButtons();

        // Removes the first queued finish callback, such as a Disable method added by
        // StartPopupEndAnimation, before the popup is shown again.
        if(popupBase.scaleAnimation != null && popupBase.scaleAnimation.onFinished.Count > 0)
        {
            popupBase.scaleAnimation.onFinished.RemoveAt(0);
        }

        // An already active popup, such as one still playing its close animation, restarts its
        // animation.
        if(popupBase.gameObject.activeSelf == true)
        {
            popupBase.RestartAnimation();
        }
    }

    /// <summary>
    /// This function choses the wright button that is first to be selected when gamepad is connected
    /// Function is devided to two - one for the menu and one for the popup
    /// When choosing new buttons please don't forget to add it to the last section for setting state on disable popup
    /// </summary>
    protected void GamepadButtonSelection()
    {
        // Without a gamepad or keyboard in use, nothing is highlighted and the existing selection
        // is left as it is.
        if (gamePadConnected || usingKeyboard)
        {
            if (selectedObject != null)
            {
                UnselectCurrentObject();
            }

            // A non-empty stack picks a button inside the top popup; otherwise the subclass picks
            // one in the menu.
            if (popupHierarchy.Count > 0)
            {
                GamepadButtonSelectionPopup();
            }
            else
            {
                GamepadButtonSelectionMenu();
            }
        }
    }

    /// <summary>
    /// This function is overriden by menucontroller and selects the first button when gamepad
    /// </summary>
    protected abstract void GamepadButtonSelectionMenu();

    protected void GamepadButtonSelectionPopup()
    {
        // With no selection saved for this depth, popup-specific default buttons are used. Popups
        // without a case, such as HIGHSCORE, COINSHOP or TUTORIAL, get no selection here.
        if (lastSelectedObject[popupHierarchy.Count] == null)
        {
            switch (currentPopupOpened)
            {
                case MenuPopup.OPTIONSGAMEPAD:
                case MenuPopup.OPTIONSTOUCH:
                    // A gamepad gets the music toggle in the gamepad variant; the keyboard without
                    // a gamepad gets the sound toggle in the touch variant.
                    if (gamePadConnected)
                    {
                        selectedObject = popupInstance[(int)MenuPopup.OPTIONSGAMEPAD].transform.FindChild("Popup/ButtonToggleMusic").gameObject;
                        SelectGameObject(selectedObject);
                    }
                    else if (usingKeyboard)
                    {
                        selectedObject = popupInstance[(int)MenuPopup.OPTIONSTOUCH].transform.FindChild("Popup/ButtonToggleSound").gameObject;
                        SelectGameObject(selectedObject);
                    }
                    break;

                case MenuPopup.ANALYTICS:
                    selectedObject = popupInstance[(int)MenuPopup.ANALYTICS].transform.FindChild("ButtonYes").gameObject;
                    SelectGameObject(selectedObject);
                    break;

                case MenuPopup.NOTENOUGHMONEY:
                    selectedObject = popupInstance[(int)MenuPopup.NOTENOUGHMONEY].transform.FindChild("ButtonHolder/ButtonLeft").gameObject;
                    SelectGameObject(selectedObject);
                    break;

                case MenuPopup.SOCIAL:
                    selectedObject = popupInstance[(int)MenuPopup.SOCIAL].transform.FindChild("Popup/Button_0").gameObject;
                    SelectGameObject(selectedObject);
                    break;

                case MenuPopup.GamepadSensitivity:
                    selectedObject = popupInstance[(int)MenuPopup.GamepadSensitivity].transform.FindChild("Popup/Slider").gameObject;
                    SelectGameObject(selectedObject);
                    break;

                default:
                    break;
            }
        }
        else
        {
            // The saved selection is used once: its slot is cleared so that a later popup at this
            // depth starts from its defaults.
            selectedObject = lastSelectedObject[popupHierarchy.Count];
            lastSelectedObject[popupHierarchy.Count] = null;
            SelectGameObject(selectedObject);
        }
    }

    /// <summary>
    /// Subclasses toggle the buttons behind the popup layer. ShowPopup and PopupStartAction disable
    /// them, and CloseLastPopup re-enables them when the stack empties.
    /// </summary>
    public abstract void DisableBackgroundButtons();

    public abstract void EnableBackgroundButtons();

    public void GamePadButtonSelectionOnStart()
    {
        // Calls the subclass's menu selection directly, without the gamepad-or-keyboard check that
        // GamepadButtonSelection applies.
        GamepadButtonSelectionMenu();
    }
}
