using UnityEngine;

/*
 * The VS popup at the start of a level: both teams, the ball selection and the start button.
 * While it is open the intro camera flies over the level. Skipping it ends the intro:
 * the camera flight is cut short, the popup closes and the ingame HUD comes in.
 */
public class VSPopup : MonoBehaviour
{
	private IntroCamera introCamera;
	private bool skipped = false;

	void Start()
	{
		introCamera = Camera.main.GetComponent<IntroCamera>();
		introCamera.DisableSkipping();
	}

	public void Skip()
	{
		if (skipped)
		{
			return;
		}
		skipped = true;

		introCamera.EnableSkipping();

		IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.NONE);

		// a popup closed over the VS screen (the coin shop after not-enough-money) can leave the level paused
		if (LevelController.CurrentState == LevelState.PAUSE)
		{
			GameController.ReleaseTimeAndEnableElements();
		}

		gameObject.SetActive(false);
	}
}
