/*
 * Each frame, back or enter input calls GameController's play-button handler with a fixed name.
 */
using UnityEngine;

public class MoregamesController : MonoBehaviour {
	void Update () {
        if (InputController.ControlBack || InputController.ControlEnterUp)
        {
            GameController.instance.OnPlayButtonClicked("MyMoreGames");
        }
	}
}
