/*
 * Debug button that unlocks every level slot of chapters 1 to 10 when released.
 */
using UnityEngine;

public class DebugUnlockAllLevelButton : ButtonBase {

	protected override void OnButtonUp() {

        // Level indexes run from 0 to 10 inclusive, so each chapter gets eleven calls, 110 in
        // total.
        for (int i = 0; i <= 10; i++)
        {
            GameController.instance.UnlockLevel(1, i, true);
            GameController.instance.UnlockLevel(2, i, true);
            GameController.instance.UnlockLevel(3, i, true);
            GameController.instance.UnlockLevel(4, i, true);
            GameController.instance.UnlockLevel(5, i, true);
            GameController.instance.UnlockLevel(6, i, true);
            GameController.instance.UnlockLevel(7, i, true);
            GameController.instance.UnlockLevel(8, i, true);
            GameController.instance.UnlockLevel(9, i, true);
            GameController.instance.UnlockLevel(10, i, true);
        }
	}
}
