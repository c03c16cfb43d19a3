using System.IO;
using System.Linq;
using System.Xml.Linq;
using galrerel;
using miberen;
using UnityEngine;
using Xunit;
using Popup = MenuControllerParent.MenuPopup;

// B3-B6: jerseys, coin shop, ball shop and the shop teaser.
public class ShopTests
{
	static XElement Save(string dir) { return XElement.Load(Path.Combine(dir, "saveData.xml")); }
	static string Coins(string dir) { return Save(dir).Element("playerSaveData").Element("coins").Value; }
	static Popup Opened { get { return MenuControllerParent.currentPopupOpened; } }

	static void Run(params string[] lines)
	{
		// Unlike the services tests, the result of each command is ignored here.
		foreach (string line in lines) GameHost.Execute(line);
	}

	/// <summary>
	/// The money maker does not add linearly. Two clicks leave 200 coins, three 2000, and four
	/// 20000 (14000 after a 6000 outfit).
	/// </summary>
	static void BootAnswered(string dir, int moneyMakerClicks = 0)
	{
		GameHost.Boot(dir);
		Run("wait 1", "click ButtonYes", "wait 1");
		for (int i = 0; i < moneyMakerClicks; i++) Run("click DebugMoneyMaker");
	}

	/// <summary>
	/// This stops at level selection; callers click the level themselves.
	/// </summary>
	static void ToLevel1()
	{
		Run("click MainMenuPanel/ButtonPlay", "wait 0.5", "click TeamSelectionPanel/ButtonPlay", "wait 0.5",
			"click JerseySelectionPanel/ButtonPlay", "wait 0.5", "click ChapterSelectionPanel/ButtonPlay", "wait 0.5");
	}

	[Fact]
	public void B3_OutfitPaidAndSaved_TooFewCoinsOpensNotEnoughMoney()
	{
		string dir = Fresh.DataDir();
		Fresh.Run(typeof(ShopTests), nameof(Jerseys), dir);
		// 2000 minus the 1000 outfit leaves 1000 coins. Team 1's single bought costume is id 1.
		Assert.Equal("1000", Coins(dir));
		var team1 = Save(dir).Element("teamData").Elements().Single(t => t.Element("ID").Value == "1");
		Assert.Equal("1", team1.Element("boughtCostumes").Elements().Single().Element("id").Value);
	}

	public static void Jerseys(string dir)
	{
		BootAnswered(dir, 3);
		Assert.Equal(2000, GameController.instance.PlayerCoins);
		Run("click MainMenuPanel/ButtonPlay", "wait 0.5", "click TeamSelectionPanel/ButtonPlay", "wait 1");
		// the second outfit, 1000 coins: paid, and the menu goes on
		Run("key RightArrow", "wait 1", "click JerseySelectionPanel/ButtonPlay", "wait 0.5");
		Assert.Equal(1000, GameController.instance.PlayerCoins);
		Assert.True(GameController.instance.IsOutfitUnlocked(1, 1));
		Assert.Equal(MenuController.MenuState.CHAPTERSELECTION, MenuController.instance.currentMenuState);
		// Hawaii, 3000 coins: the not-enough-money popup with its packs; its shop button opens the coin shop
		Run("key Escape", "wait 1", "key RightArrow", "wait 1", "click JerseySelectionPanel/ButtonPlay", "wait 1");
		Assert.Equal(Popup.NOTENOUGHMONEY, Opened);
		Assert.Equal(MenuController.MenuState.JERSEYSELECTION, MenuController.instance.currentMenuState);
		Assert.NotNull(GameObject.Find("NotEnoughMoney(Clone)/ButtonHolder/ButtonLeft/free"));
		// The shortfall is 3000 − 1000 = 2000, at most 5000, so the 5000 pack is offered.
		Assert.NotNull(GameObject.Find("NotEnoughMoney(Clone)/ButtonHolder/Package5000/ButtonRight"));
		Run("click NotEnoughMoney(Clone)/ButtonHolder/ButtonShop", "wait 1");
		Assert.Equal(Popup.COINSHOP, Opened);
		Assert.Equal(1000, GameController.instance.PlayerCoins);
	}

	[Fact]
	public void B4_DummyLeavesPackUnpaid_DeliveredPurchaseGrants_LikeUsOnce()
	{
		string dir = Fresh.DataDir();
		Fresh.Run(typeof(ShopTests), nameof(CoinShop), dir);
		Assert.Equal("2800", Coins(dir));
		Assert.Equal("true", Save(dir).Element("settingsSaveData").Element("likedUs").Value);
		Assert.Equal("true", Save(dir).Element("settingsSaveData").Attribute("adsAway").Value);
	}

	public static void CoinShop(string dir)
	{
		BootAnswered(dir);
		int failures = 0;
		GameController.BillingOnPurchaseFailure += () => failures++;
		SpinnerDisplayLoading spinner = GameController.instance.GetComponentInChildren<SpinnerDisplayLoading>(true);
		Run("click CoinPlus", "wait 0.5");
		Assert.Equal(Popup.COINSHOP, Opened);
		ScrollSelectionCoinShop shop = ScrollSelectionCoinShop.instance;
		Assert.Equal("2", shop.selectedItem.GetComponent<SwipeSelectionItem>().GetItemId());
		// the page points: a row centred on their holder, at its depth
		Transform points = GameObject.Find("CoinShop(Clone)/ItemPoints").transform;
		// The points' average x equals the holder's x, so the row is centred on it.
		Assert.Equal(points.position.x, points.Cast<Transform>().Average(p => p.position.x), 3);
		Assert.All(points.Cast<Transform>(), p => Assert.Equal(points.position.z, p.position.z, 3));
		// the 5000 pack: the Dummy answers failed, no coins, the spinner is off
		Run("click CoinShop(Clone)/ScrollSelection", "wait 0.5");
		Assert.Equal(1, failures);
		Assert.False(spinner.gameObject.activeSelf);
		Assert.Equal(0, GameController.instance.PlayerCoins);
		// remove ads is not offered; like us: +100 once, and the item is gone
		int items = shop.countItems;
		// This is one less than the full count because remove ads is not offered.
		Assert.Equal(ShopScenes.CoinShopItemCount - 1, items);
		Run("key RightArrow", "wait 1", "key RightArrow", "wait 1");
		Assert.Equal("5", shop.selectedItem.GetComponent<SwipeSelectionItem>().GetItemId());
		Run("click CoinShop(Clone)/ScrollSelection", "wait 0.5");
		Assert.Equal(100, GameController.instance.PlayerCoins);
		// After its one payout, the like-us item is removed from the shop.
		Assert.Equal(items - 1, shop.countItems);
		// a completed purchase, as a store would deliver it
		NativeMessageHandler.CreateMessage(BillingManager.Instance, (int)BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_COMPLETE_TRANSACTION, "MyBillingModule", "com.hg.spsfootball.coinpackage02");
		NativeMessageHandler.CreateMessage(BillingManager.Instance, (int)BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_COMPLETE_TRANSACTION, "MyBillingModule", "com.hg.spsfootball.removeads");
		Run("wait 0.5");
		// The like-us 100 is part of the 2800.
		Assert.Equal(2800, GameController.instance.PlayerCoins);
		Assert.True(GameController.adsAway);
	}

	[Fact]
	public void B5_BallFreeFirstTime_PricedAfter_ReachesTheBall_TooFewCoinsOpensNotEnoughMoney_C1_LevelPlaysAfterIt()
	{
		string dir = Fresh.DataDir();
		// the money maker's 200 coins are saved with the ball
		Assert.Equal("free", (string)Fresh.Run(typeof(ShopTests), nameof(Ball), dir, 2));
		Assert.Equal("200", Coins(dir));
		Assert.Equal("150", (string)Fresh.Run(typeof(ShopTests), nameof(Ball), dir, 0));
		// 200 − 150 leaves 50, which is too few for a second paid ball.
		Assert.Equal("50", Coins(dir));
		Fresh.Run(typeof(ShopTests), nameof(BallTooFewCoins), dir);
		Assert.Equal("50", Coins(dir));
	}

	public static string Ball(string dir, int moneyMakerClicks)
	{
		BootAnswered(dir, moneyMakerClicks);
		ToLevel1();
		Run("click LevelSelectionPanel/Level1", "wait 2");
		string price = GameObject.Find("VSPopup/BallSelection/BallShopButton1/PriceText").GetComponent<CCText>().Text;
		// Two clicks on the same ball button choose it, as with the normal ball.
		Run("click VSPopup/BallSelection/BallShopButton1", "click VSPopup/BallSelection/BallShopButton1", "wait 1");
		Assert.Equal(BallType.TIME, LevelController.instance.ball.ballType);
		Assert.True(GameController.WasBallAlreadyUsed((int)BallType.TIME));
		// This returns "150" when that price was shown and "free" for any other label.
		return price == "150" ? price : "free";
	}

	public static void BallTooFewCoins(string dir)
	{
		BootAnswered(dir);
		ToLevel1();
		Run("click LevelSelectionPanel/Level1", "wait 2", "click VSPopup/BallSelection/BallShopButton1", "click VSPopup/BallSelection/BallShopButton1", "wait 1");
		Assert.Equal(Popup.NOTENOUGHMONEY, Opened);
		Assert.Equal(BallType.NORMAL, LevelController.instance.ball.ballType);
		// While the popup is open the time scale is near zero; closing it restores 1.
		Assert.True(Time.timeScale < 0.01f);
		Run("key Escape", "wait 1");
		Assert.Equal(LevelState.IDLE, LevelController.CurrentState);
		Assert.Equal(1f, Time.timeScale);
		// once more, on to the coin shop and closed
		Run("click VSPopup/BallSelection/BallShopButton1", "wait 1");
		Assert.Equal(Popup.NOTENOUGHMONEY, Opened);
		Run("click NotEnoughMoney(Clone)/ButtonHolder/ButtonShop", "wait 1");
		Assert.Equal(Popup.COINSHOP, Opened);
		Run("key Escape", "wait 1");
		// the normal ball chosen: the level plays, a shot moves the ball and starts the clock
		Run("click VSPopup/BallSelection/BallShopButton0", "click VSPopup/BallSelection/BallShopButton0", "wait 1");
		Assert.Equal(Popup.NONE, Opened);
		Assert.Equal(LevelState.IDLE, LevelController.CurrentState);
		Run("down 208 180", "move 88 180", "wait 0.2", "up 88 180", "wait 0.2");
		Assert.True(LevelController.instance.GameStarted);
		// The shot must carry the ball more than 2 units past the first player.
		Assert.True(LevelController.instance.ball.transform.position.x > LevelScene.Player1X + 2f);
	}

	[Fact]
	public void B6_TeaserAfterFiveLevels_TooFewCoinsOpensNotEnoughMoney_NoGoesOn_YesBuysTheOutfit()
	{
		string dir = Fresh.DataDir();
		Fresh.Run(typeof(ShopTests), nameof(Teaser), dir, 0);
		Assert.Equal("0", Coins(dir));
		Fresh.Run(typeof(ShopTests), nameof(Teaser), dir, 4);
		// 20000 − 6000 for the bunny outfit leaves 14000. The outfit is saved under team 0 as id
		// 4.
		Assert.Equal("14000", Coins(dir));
		var shared = Save(dir).Element("teamData").Elements().Single(t => t.Element("ID").Value == "0");
		Assert.Contains("4", shared.Element("boughtCostumes").Elements().Select(c => c.Element("id").Value));
	}

	// Five levels won in this start, then the teaser of the bunny outfit (6000): the first one not owned,
	// by a player who owns the second outfit of his team, the hawaii and the suit ones.
	public static void Teaser(string dir, int moneyMakerClicks)
	{
		BootAnswered(dir, moneyMakerClicks);
		GameController.instance.UnlockOutfit(GameController.instance.currentTeam, 1);
		GameController.instance.UnlockOutfit(0, 2);
		GameController.instance.UnlockOutfit(0, 3);
		ToLevel1();
		for (int level = 1; level <= 5; level++)
		{
			// The first level is entered from level selection. Later ones follow the 7 s after the
			// finish and need the longer wait.
			Run("click LevelSelectionPanel/Level1", level == 1 ? "wait 2" : "wait 6",
				"click VSPopup/BallSelection/BallShopButton0", "click VSPopup/BallSelection/BallShopButton0", "wait 1");
			foreach (string wait in new[] { "wait 1.5", "wait 2.5", "wait 1.9", "wait 10" })
				Run("down 208 180", "move 88 180", "wait 0.2", "up 88 180", wait);
			// The counter rises by one per level won since the last shop screen.
			Assert.Equal(level, GameController.instance.levelPlayedSinceLastShopScreen);
			Run("key Escape", "wait 7");
		}
		Assert.Equal("ShopPopupScreen", Application.loadedLevelName);
		// Showing the teaser resets the counter to 0.
		Assert.Equal(0, GameController.instance.levelPlayedSinceLastShopScreen);
		Assert.Equal(6000, Object.FindObjectOfType<PopupShopTeaser>().outfitPrice);
		Run("click Panel/Buttons/ButtonYes", "wait 1");
		if (moneyMakerClicks == 0)
		{
			// more than 5000 coins short: the 12500 pack in place of the 5000 one; No goes on
			Assert.Equal(Popup.NOTENOUGHMONEY, Opened);
			// With no coins, 6000 is more than 5000 short, so the 12500 pack is offered in place
			// of the 5000 one.
			Assert.NotNull(GameObject.Find("NotEnoughMoney(Clone)/ButtonHolder/Package12500/ButtonRight"));
			Assert.Null(GameObject.Find("NotEnoughMoney(Clone)/ButtonHolder/Package5000/ButtonRight"));
			Run("key Escape", "wait 1", "click Panel/Buttons/ButtonNo");
			Assert.False(GameController.instance.IsOutfitUnlocked(0, 4));
		}
		// Both branches end on the main menu.
		Run("wait 6");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
