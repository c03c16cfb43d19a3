using UnityEngine;

/// <summary>
/// Parent of the BallShopButtons in the VS popup. A tap selects a ball, a tap on the selected ball plays with it:
/// a ball type is free the first time it is used, after that it costs its price in coins.
/// </summary>
public class BallSelection : MonoBehaviour
{
	public BallShopButton currentSelectedButton { get; private set; }

	private VSPopup vsPopup;

	private void Awake()
	{
		vsPopup = transform.parent.GetComponent<VSPopup>();
	}

	public void SetSelection(BallShopButton button)
	{
		if (currentSelectedButton != null)
		{
			currentSelectedButton.SetBallSelect(false);
		}

		currentSelectedButton = button;
		currentSelectedButton.SetBallSelect(true);
	}

	public void SelectBall()
	{
		if (currentSelectedButton != null)
		{
			BallType ballType = currentSelectedButton.myBallType;
			int price = currentSelectedButton.ballPrice;

			if (GameController.instance.PlayerCoins < price)
			{
				//SHOW POP UP, the level waits while it is open (released when it closes)
				if (IngameMenuController.shouldStopTime)
				{
					GameController.StopTimeAndDisableElements();
				}
				MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.NOTENOUGHMONEY);
				return;
			}

			if (price != 0)
			{
				GameController.instance.PlayerCoins -= price;
				GameController.instance.SavePlayerCoins();
				SoccerUtilities.AnalyticsLogBallPayedEvent(ballType);
			}
			else
			{
				GameController.SetBallUsedForFree((int)ballType);
				SoccerUtilities.AnalyticsLogBallFreeEvent(ballType);
			}

			LevelController.instance.ball.SetBallType(ballType);
		}

		//the level starts with this ball
		vsPopup.Skip();
	}
}
