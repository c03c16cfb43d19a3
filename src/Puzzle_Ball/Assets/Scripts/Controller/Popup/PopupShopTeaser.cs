using UnityEngine;

public class PopupShopTeaser : MonoBehaviour {

	// Price of the teased outfit: the first outfit the player does not own yet
	public int outfitPrice { get; private set; }

	private void Awake() {
		for (int outfit = 0; outfit < GameController.GetOutfitCount(); ++outfit) {
			int team = (outfit == 1) ? GameController.instance.currentTeam : 0;

			if (!GameController.instance.IsOutfitUnlocked(team, outfit)) {
				outfitPrice = GameController.GetOutFitPrice((CustomizationController.Outfit)outfit);
				break;
			}
		}
	}

	public void NotBoughtButtonAction() {
		SoccerUtilities.LoadLevel(GameController.instance.levelAfterShopScreen);
	}
}
