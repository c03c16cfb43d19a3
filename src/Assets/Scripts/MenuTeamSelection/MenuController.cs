using UnityEngine;

/// <summary>
/// Controls the main menu: the main menu, team selection, jersey selection, chapter selection and level selection,
/// one after the other. Each menu is a panel below this object; only the panel of the current menu is active.
/// </summary>
public class MenuController : MenuControllerParent
{
    public static MenuController instance;

    /// <summary>
    /// The order must match menuPanelNames, because panels are indexed by state. Going back
    /// subtracts 1 from the state.
    /// </summary>
    public enum MenuState
    {
        MAIN,
        TEAMSELECTION,
        JERSEYSELECTION,
        CHAPTERSELECTION,
        LEVELSELECTION
    }

    public delegate void MenuEvent();

    public static event MenuEvent OnGoingToJerseySelection;

    /// <summary>
    /// Set by the buttons to go to the next menu; handled in the next update.
    /// </summary>
    public static bool MenuForwardButtonPressed;

    /// <summary>
    /// Set by the buttons to go back to the previous menu; handled in the next update.
    /// </summary>
    public static bool MenuBackButtonPressed;

    // panel names in the order of MenuState
    private static readonly string[] menuPanelNames =
    {
        "MainMenuPanel",
        "TeamSelectionPanel",
        "JerseySelectionPanel",
        "ChapterSelectionPanel",
        "LevelSelectionPanel"
    };

    public MenuState currentMenuState { get; private set; }
    private MenuState lastMenuState;

    private GameObject[] menuPanels;
    private ScrollSelection teamSelection;

    void Awake()
    {
        // SetMenuState is static and works through this instance, so it may only be called after
        // Awake.
        instance = this;

        MenuControllerParent.currentMenuController = this;
    }

    protected override void Start()
    {
        base.Start();

        // Each name must be a direct child of this object; FindChild returns null otherwise.
        menuPanels = new GameObject[menuPanelNames.Length];
        for (int i = 0; i < menuPanelNames.Length; i++)
        {
            menuPanels[i] = transform.FindChild(menuPanelNames[i]).gameObject;
        }

        teamSelection = menuPanels[(int)MenuState.TEAMSELECTION].transform.FindChild("TeamSelection").GetComponent<ScrollSelection>();
        // currentTeam counts from 1 and the scroll index from 0, so team 3 is item 2.
        teamSelection.ScrollToItem(GameController.instance.currentTeam - 1, true);

        // These flags are static and would otherwise carry over from a previous scene.
        MenuForwardButtonPressed = false;
        MenuBackButtonPressed = false;

        // coming back from a level, the menu opens where the player left it
        switch (GameController.instance.mainMenuJumper)
        {
            case "LevelSelection":
                currentMenuState = MenuState.LEVELSELECTION;
                lastMenuState = MenuState.CHAPTERSELECTION;
                break;
            case "ChapterSelection":
                currentMenuState = MenuState.CHAPTERSELECTION;
                lastMenuState = MenuState.MAIN;
                break;
            default:
                currentMenuState = MenuState.MAIN;
                lastMenuState = MenuState.MAIN;
                break;
        }

        SetMenuPanelsActive();

        usingKeyboard = GameController.instance.usingKeyboardToControlMenu;

        // only asks on the first start, until the player has answered
        GameController.instance.RequestAnalyticsPermission();
    }

    public MenuState GetCurrentMenu()
    {
        return currentMenuState;
    }

    public MenuState GetLastMenu()
    {
        return lastMenuState;
    }

    static public void SetMenuState(MenuState nextMenuState)
    {
        // Returning early on the same state keeps lastMenuState from being overwritten with the
        // current state.
        if (nextMenuState == instance.currentMenuState)
            return;

        instance.lastMenuState = instance.currentMenuState;
        instance.currentMenuState = nextMenuState;

        // Panels are switched before the event, so its handlers find the jersey panel active.
        instance.SetMenuPanelsActive();

        if (nextMenuState == MenuState.JERSEYSELECTION && OnGoingToJerseySelection != null)
        {
            OnGoingToJerseySelection();
        }

        // While a popup is open, the buttons of the newly shown panel are disabled as well.
        if (instance.popupHierarchy.Count > 0)
        {
            instance.DisableBackgroundButtons();
        }

        instance.GamepadButtonSelection();
    }

    protected override void MenuRoomStateUpdate()
    {
        // Forward wins when both flags are set in one update; the back flag then stays set and is
        // handled in the next update.
        if (MenuForwardButtonPressed)
        {
            MenuForwardButtonPressed = false;
            MenuForward();
        }
        else if (MenuBackButtonPressed || InputController.ControlBack)
        {
            MenuBackButtonPressed = false;

            if (currentMenuState != MenuState.MAIN)
            {
                // The step back follows the enum order, not lastMenuState. For example,
                // LEVELSELECTION always returns to CHAPTERSELECTION.
                SetMenuState(currentMenuState - 1);
            }
        }
    }

    private void MenuForward()
    {
        switch (currentMenuState)
        {
            case MenuState.MAIN:
                SetMenuState(MenuState.TEAMSELECTION);
                break;

            case MenuState.TEAMSELECTION:
                // the flag in the middle is the chosen team
                if (teamSelection.selectedItem != null)
                {
                    // The item id must be a number; int.Parse throws on anything else. The team is
                    // saved before the jersey menu opens.
                    GameController.instance.currentTeam = int.Parse(teamSelection.selectedItem.GetComponent<SwipeSelectionItem>().GetItemId());
                    GameController.instance.SavePlayerTeam();
                }
                SetMenuState(MenuState.JERSEYSELECTION);
                break;

            case MenuState.JERSEYSELECTION:
                SetMenuState(MenuState.CHAPTERSELECTION);
                break;

            case MenuState.CHAPTERSELECTION:
                // locked chapters can't be opened
                if (GameController.instance.CheckChapterUnlockStatus(GameController.instance.currentChapter))
                {
                    SetMenuState(MenuState.LEVELSELECTION);
                }
                else
                {
                    Audio.PlaySound(buttonSoundNegative);
                }
                break;

            default:
                break;
        }
    }

    private void SetMenuPanelsActive()
    {
        for (int i = 0; i < menuPanels.Length; i++)
        {
            // Exactly one panel is active: the one at the index of currentMenuState.
            menuPanels[i].SetActive(i == (int)currentMenuState);
        }
    }

    protected override void GamepadButtonSelectionMenu()
    {
        // GetComponentInChildren skips inactive objects, so this finds the first active button in
        // hierarchy order.
        ButtonBase firstButton = menuPanels[(int)currentMenuState].GetComponentInChildren<ButtonBase>();

        if (firstButton != null)
        {
            selectedObject = firstButton.gameObject;
            SelectGameObject(selectedObject);
        }
    }

    public override void EnableBackgroundButtons()
    {
        SetMenuButtonsActive(true);
    }

    public override void DisableBackgroundButtons()
    {
        SetMenuButtonsActive(false);
    }

    void SetMenuButtonsActive(bool state)
    {
        // Passing true includes inactive buttons, so buttons that are hidden now are toggled too.
        ButtonBase[] buttons = menuPanels[(int)currentMenuState].GetComponentsInChildren<ButtonBase>(true);

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].setEnabled(state);
        }
    }
}
