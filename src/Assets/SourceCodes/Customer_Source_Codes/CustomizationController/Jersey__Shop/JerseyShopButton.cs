/*
 * Drives one shop button for a team outfit. It shows the price, coin icon and tick according to
 * whether the outfit is unlocked for the current team. On release it spends coins to unlock the
 * outfit, plays the matching sound and sets the menu's forward flag. The status is read in
 * OnButtonStart and again whenever MenuController raises OnGoingToJerseySelection; that event also
 * loads the shop preview sprite. Swipe selection applies the outfit through
 * CustomizationController.
 */
using UnityEngine;

public class JerseyShopButton : ButtonBase, ISwipeSelectionButton
{
	#region Public Member Variables

	#endregion

	#region Private and Protected Variables

	//VARIABLES TO CHANGE IT IN THE EDITOR//
	[SerializeField]
	private Sprite spriteNotBought;
	[SerializeField]
	private Sprite spriteBought;
	[SerializeField]
	private	CustomizationController.Outfit outfit;

	//REFERENCES//
	private CCText priceText;
	private GameObject iconCoin;
	private SpriteRenderer tickIconSpriteRenderer;

	//VARIABLES CHANGED THROUGH GAMEPLAY
	private int price;
	//this is the flag to define whether we want to change the team sprite
	[SerializeField]
	private	bool applyTeamSprite;

	//the user has bough the jersey JerseyShop? yes: no:
	[SerializeField]
	private	bool purchased;

	/// <summary>
	/// When true, a purchase unlocks the outfit for team 0 instead of for the current team.
	/// </summary>
	[SerializeField]
	private bool shared;

	[SerializeField]
	private AudioClip audioLocked;
	[SerializeField]
	private AudioClip audioUnlock;
	[SerializeField]
	private AudioClip audioUnlocked;
	
	private SpriteRenderer shopOutfitRenderer;

	#endregion

	#region Unity Callbacks

	protected override void OnButtonStart()
	{
		//GET MY RENDERER
		myRenderer = GetComponent<SpriteRenderer>();
		priceText = transform.FindChild("CoinText").GetComponent<CCText>();
		iconCoin = transform.FindChild("CoinIcon").gameObject;
		tickIconSpriteRenderer = transform.FindChild("Tick").GetComponent<SpriteRenderer>();
		shopOutfitRenderer = transform.FindChild("ShopOutfit").GetComponent<SpriteRenderer>();

		// UpdateStatus needs the child references found above, so it must come after them. Event
		// registration comes last and is undone in OnDestroy.
		UpdateStatus();

		RegisterAllEvents();
	}

	#endregion


	#region Private and Protected Methods

	private void RegisterAllEvents()
	{
		MenuController.OnGoingToJerseySelection += ApplyCurrentShopOutfit;
	}

	private void UnRegisterAllEvents()
	{
		MenuController.OnGoingToJerseySelection -= ApplyCurrentShopOutfit;
	}

	private void UpdateStatus()
	{
		//GET THE VALUES IF THE OUTFIT IS PURHCASED
		price = GameController.GetOutFitPrice(outfit);
		bool isPurchased = GameController.instance.IsOutfitUnlocked(GameController.instance.currentTeam, (int)outfit);
		//check for free jerseys so shower their price as "FREE"
		if(price == 0)
			priceText.Text = TBLocalization.Instance.Get("T_FREE", priceText);
		else
		{
			priceText.Text = price.ToString();
		}
		playSound = false;
		SetPurchased(isPurchased);
	}

	private void SetPurchased(bool value)
	{
		if(!value)
		{
			myRenderer.sprite = spriteNotBought;
		}
		else
		{
			myRenderer.sprite = spriteBought;
		}
		
		// A free outfit (price 0) never shows the coin icon, even before it is unlocked, while the
		// price text shows the localized free label.
		priceText.gameObject.SetActive(!value);

		if(price != 0)
			iconCoin.SetActive(!value);
		else
			iconCoin.SetActive(false);

		tickIconSpriteRenderer.gameObject.SetActive(value);

		// OnButtonUp reads this flag to choose its branch, so it is updated on every status
		// change.
		purchased = value;
	}

	protected override void OnButtonUp()
	{
		// There are three cases. If the outfit is not bought and there are enough coins, it is
		// bought; if there are too few coins, the not-enough-money popup opens; if it is already
		// bought, the button only plays a sound and moves the menu forward. For example, 100 coins
		// and a price of 80 leave 20 coins, which are saved before the unlock.
		if(purchased == false && GameController.instance.PlayerCoins >= price)
		{
			GameController.instance.PlayerCoins -= price;
			GameController.instance.SavePlayerCoins();
			if(shared == true)
			{
				GameController.instance.UnlockOutfit(0, (int)outfit);
			}
			else
			{
				GameController.instance.UnlockOutfit(GameController.instance.currentTeam, (int)outfit);
			}
			SetPurchased(true);
			Audio.PlaySound(audioUnlock, 1.0f, true);
			MenuController.MenuForwardButtonPressed = true;
			//FOR ANALYTICS
			SoccerUtilities.AnalyticsLogJerseyBoughtEvent(outfit);
		}
		else if(GameController.instance.PlayerCoins < price && !purchased)
		{
			//SHOW POP UP
			MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.NOTENOUGHMONEY);
			Audio.PlaySound(audioLocked, 1.0f, true);
		}
		else if(purchased)
		{
			Audio.PlaySound(audioUnlocked, 1.0f, true);
			MenuController.MenuForwardButtonPressed = true;
		}
	}

	#endregion

	#region ISwipeSelectionButton implementation

	public void OnButtonSwipeSelected()
	{
		Singleton<CustomizationController>.Instance.SetMyTeamOutfit(outfit);
		Singleton<CustomizationController>.Instance.ReapplyCurrentTeam();
	}

	#endregion

	#region ISwipeSelectionButton implementation

	public void OnButtonClick()
	{
		OnMouseUpAsButton();
	}

	#endregion

	private void ApplyCurrentShopOutfit()
	{
		if(applyTeamSprite)
		{
			ApplyShopOutfit(shopOutfitRenderer, (CustomizationController.TeamID)GameController.instance.currentTeam, outfit);
		}

		//Update is needed so that sprite is correct!
		UpdateStatus();

	}

	/// <summary>
	/// Builds the preview sprite name from the team and outfit numbers. For example, team 5 with
	/// outfit 0 gives shopoutfit_5 from shop_outfits_1, and team 20 with outfit 2 gives
	/// shopoutfit_20_3 from shop_outfits_2. GRE with any outfit above 0 always uses shop_outfits_2.
	/// </summary>
	private void ApplyShopOutfit(SpriteRenderer spriteRenderer, CustomizationController.TeamID team, CustomizationController.Outfit outfit)
	{
		string outFitSuffix = ((int)outfit == 0? string.Empty : "_" + ((int)outfit + 1).ToString());
		string atlasName    = ((int)team <= 18? "shop_outfits_1" : "shop_outfits_2");
		
		atlasName = (team== CustomizationController.TeamID.GRE && (int)outfit > 0)? "shop_outfits_2" : atlasName;

		spriteRenderer.sprite = LoadSpriteFromResouces("shopoutfit_" + (int)team + outFitSuffix, atlasName);
	}


    private Sprite LoadSpriteFromResouces(string spriteName, string pageName)
    {
        return SpriteLoader.GetSprite(pageName, spriteName);
    }

	/// <summary>
	/// The event is static, so the handler is removed here to keep the event from calling into a
	/// destroyed button.
	/// </summary>
	private void OnDestroy()
	{
		UnRegisterAllEvents();
	}
}
