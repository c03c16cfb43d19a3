using UnityEngine;

public class ButtonTeamSelectionPlay : ButtonBase
{
	protected override void OnButtonAwake()
	{
		base.OnButtonAwake();
	}

    protected override void OnButtonUp()
	{
		// Are we in snapview?
        if (MenuController.instance.currentMenuState == MenuController.MenuState.TEAMSELECTION)
        {
            MenuController.MenuForwardButtonPressed = true;
        }
        else
        {
            // Do what the Jersey shop's buy button would do.
            FindObjectOfType<ScrollSelectionJersey>().selectedItem.GetComponentInChildren<JerseyShopButton>().OnButtonClick();
        }
	}

	protected override void OnButtonUpdate()
	{
		// Are we in snapview?
		if (MenuController.instance.currentMenuState == MenuController.MenuState.TEAMSELECTION)
        {
            playSound = true;			
		}
        else
        {            
			// In the shop menu, we're not allowed to play the click sound
            playSound = false;
        }	
	}
}
