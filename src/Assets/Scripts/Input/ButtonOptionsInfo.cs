using UnityEngine;
using galrerel;

public class ButtonOptionsInfo : ButtonBase
{
    public bool inMainMenu;
    private MenuController menuHolder;

    /// <summary>
    /// This event gets executed once when the object is instantiated / the scene gets loaded.
    /// </summary>
    protected override void OnButtonAwake()
    {
        selectedIcon = SpriteLoader.GetSprite("button_elements", "screens_icon_info_sel");
        selectedBackground = SpriteLoader.GetSprite("button_elements", "screens_button_sel");
        normalBackground = SpriteLoader.GetSprite("button_elements", "screens_button_unsel");
    }


    /// <summary>
    /// The screen counts as the main menu exactly when a MenuController instance exists at start;
    /// any other scene, such as pause, takes the other path.
    /// </summary>
    protected override void OnButtonStart()
    {
        if (MenuController.instance != null)
        {
            inMainMenu = true;
        }
        else
        {
            inMainMenu = false;
        }
    }

    protected override void OnButtonUp()
    {
        // Input is blocked before the dialog is requested, on both paths, so no further button can
        // react while the info dialog opens.
        buttonsAllowed = false;

        // You are not in the main menu, but for example, in pause mode.
        if (!inMainMenu)
        {
            // Outside the main menu, time is also stopped so the game stays frozen behind the
            // dialog.
            GameController.StopTimeAndDisableElements();
        }
		else if(inMainMenu)
        {
            DeactivateButtons();
        }

        DialogManager.Instance.RequestDialog(DialogManager.RequestType.DIALOG_REQUEST_TYPE_DEFAULT, "MyInfoDialog");
    }

    private void DeactivateButtons()
    {
        buttonsAllowed = false;
    }
}
