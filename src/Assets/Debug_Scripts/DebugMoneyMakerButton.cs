/*
 * Debug button that sets coins below 20 to 20 and otherwise multiplies them by ten, for example 20
 * becomes 200.
 */
using UnityEngine;

public class DebugMoneyMakerButton : ButtonBase {

	protected override void OnButtonUp() {

		if (GameController.instance.PlayerCoins < 20)
        {
            GameController.instance.PlayerCoins = 20;
        }
        else
        {
            GameController.instance.PlayerCoins = GameController.instance.PlayerCoins * 10;
        }

		
	}
}
