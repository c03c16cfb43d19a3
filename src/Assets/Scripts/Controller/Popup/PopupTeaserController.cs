/*
 * Runs a shop teaser popup as the current menu controller. On Start it shows the coin display,
 * finds the Yes and No buttons under the panel and resets the count of levels played since the
 * last shop screen. Back input with no open popup declines the offer, and gamepad selection starts
 * on Yes.
 */
using UnityEngine;

public class PopupTeaserController : MenuControllerParent {

	[SerializeField]
	private PopupShopTeaser		teaser;
	private ButtonBase[]		backgroundButtons				= new ButtonBase[2];

	private void Awake() {
		MenuControllerParent.currentMenuController = this;
	}
	
	protected override void Start() {
		base.Start();
		
		// Show coin display
		coinDisplay.SetActive(true);
		
		// Background Buttons
		backgroundButtons[0] = transform.FindChild("Panel/Buttons/ButtonYes").GetComponent<ButtonBase>();
		// Index 0 must stay the Yes button, because GamepadButtonSelectionMenu selects
		// backgroundButtons[0].
		backgroundButtons[1] = transform.FindChild("Panel/Buttons/ButtonNo").GetComponent<ButtonBase>();

		GameController.instance.levelPlayedSinceLastShopScreen = 0;
	}
	
	public override void EnableBackgroundButtons() {
		SetButtonsState(backgroundButtons, true);
	}
	
	public override void DisableBackgroundButtons() {
		SetButtonsState(backgroundButtons, false);
	}
	
	protected override void MenuRoomStateUpdate() {
		if (popupHierarchy.Count == 0 && InputController.ControlBack) {
			teaser.NotBoughtButtonAction();
		}
	}
	
	protected override void GamepadButtonSelectionMenu() {
		selectedObject = backgroundButtons[0].gameObject;
		SelectGameObject(selectedObject);
	}
	
	private void SetButtonsState(ButtonBase[] buttonArray, bool state) {
		for (int i = 0; i < buttonArray.Length; ++i) {
			buttonArray[i].setEnabled(state);
		}
	}
}
