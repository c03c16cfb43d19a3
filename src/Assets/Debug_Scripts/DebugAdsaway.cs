/*
 * Debug button that switches ads off through the game controller when released.
 */
using UnityEngine;

public class DebugAdsaway : ButtonBase {

	protected override void OnButtonUp() {

        GameController.instance.SetAdsAway(true, true);
		
	}
}
