using UnityEngine;

/// <summary>
/// Asks the player once whether analytics may be used and stores the answer.
/// </summary>
public class AnalyticsPopup : PopupBase2
{
	public void OnDialogButtonPress(bool analyticsAccepted)
	{
		GameController.instance.SetAnalyticsEnabled(analyticsAccepted);
		GameController.instance.SetAnalyticsAsked(true);
		GameController.instance.WriteSaveGame();
		if (analyticsAccepted)
		{
			galrerel.AnalyticsManager.Instance.Init();
		}

		Hide();
		MenuControllerParent.currentMenuController.CloseLastPopup();
	}
}
