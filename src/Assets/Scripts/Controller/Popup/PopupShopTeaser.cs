/*
 * Picks the first outfit not yet unlocked at Awake and offers it. Yes opens the not-enough-money
 * popup when coins fall short; otherwise it pays, saves the coins, unlocks the outfit, logs it and
 * loads the level after the shop screen. No only loads that level.
 */
using UnityEngine;

public class PopupShopTeaser : MonoBehaviour {

	// Price of the teased outfit: the first outfit the player does not own yet
	public int outfitPrice { get; private set; }

	// The teased outfit and the team it is unlocked for
	private int teasedOutfit;
	private int teasedTeam;

	private void Awake() {
		// If every outfit is unlocked, all three fields stay 0, so Yes costs nothing.
		for (int outfit = 0; outfit < GameController.GetOutfitCount(); ++outfit) {
			// Outfit 1 is checked for the current team; every other outfit is checked for team 0.
			int team = (outfit == 1) ? GameController.instance.currentTeam : 0;

			if (!GameController.instance.IsOutfitUnlocked(team, outfit)) {
				outfitPrice = GameController.GetOutFitPrice((CustomizationController.Outfit)outfit);
				teasedOutfit = outfit;
				teasedTeam = team;
				break;
			}
		}
	}

	public void BoughtButtonAction() {
		if (GameController.instance.PlayerCoins < outfitPrice) {
			MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.NOTENOUGHMONEY);
			return;
		}

		GameController.instance.PlayerCoins -= outfitPrice;
		GameController.instance.SavePlayerCoins();
		GameController.instance.UnlockOutfit(teasedTeam, teasedOutfit);
		SoccerUtilities.AnalyticsLogJerseyBoughtInTeaserEvent((CustomizationController.Outfit)teasedOutfit);

		SoccerUtilities.LoadLevel(GameController.instance.levelAfterShopScreen);
	}

	public void NotBoughtButtonAction() {
		SoccerUtilities.LoadLevel(GameController.instance.levelAfterShopScreen);
	}
}
