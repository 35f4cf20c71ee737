/*
 * Drives the menus from a fresh game: new-player values and their saving, consent, sound, the
 * quit, rate and store links, the menu stack, mode and level selection, and the purchases offered
 * by the target screen, the store and the popups. Inputs go through Do, and results are read from
 * live menus with Open, from the state with AssertTop, from console lines with Printed and from
 * saved values through PlayerPrefs.
 */
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class MenuTests : GameTest
{
	[Fact]
	public void StartLoadsANewPlayerThenTheSavedStats()
	{
		AssertTop(State.MainMenu);
		// New-player values: 200 coins, one candy, one ice cream, 10 bags, level 1 and levelTwo
		// 61.
		Assert.Equal(new[] { 200, 1, 1, 10, 1, 61 }, new[] { Game.coins, Game.candies, Game.icecreams, Game.bags, Game.level, Game.levelTwo });
		Assert.Equal("200", Open<MainMenu>().coinsText.text);
		Assert.True(Open<MainMenu>().GDPRPopup.activeSelf);

		Game.coins = 42;
		Game.levelTwo = 65;
		GameStats.levelStars[3] = 2;
		GameStats.levelStars[70] = 3;
		// Stars add up over both entries: 2 + 3 = 5.
		Game.CalculateStars();
		Game.SetStats();
		// Cleared after saving, so the 2 read after Restart must come from the file.
		GameStats.levelStars[3] = 0;
		Restart();
		Assert.Equal(new[] { 42, 65, 2, 5 }, new[] { Game.coins, Game.levelTwo, GameStats.levelStars[3], Game.stars });
	}

	[Fact]
	public void ConsentIsGivenAndWithdrawn()
	{
		MainMenu menu = Open<MainMenu>();
		Do("OnAcceptButtonClicked");
		Assert.False(menu.GDPRPopup.activeSelf);
		Assert.True(menu.AfterAccetpt.activeSelf);
		// Accepting starts ads with consent exactly once.
		Assert.Equal(1, Printed("ConsoliAds: initialize, consent True"));
		Restart();
		// The acceptance is saved, so the popup stays hidden after a restart.
		Assert.False(Open<MainMenu>().GDPRPopup.activeSelf);

		Do("OnWithdrawButtonClicked", "OnSettingsNoClicked");
		Assert.False(Open<MainMenu>().SettingsPopup.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GDRPEnable"));
		Do("OnWithdrawButtonClicked", "OnWithdrawButtonClicked");
		Assert.True(Open<MainMenu>().GDPRPopup.activeSelf);
		// Confirming the withdrawal stores 0, and the consent popup returns after a restart.
		Do("OnSettingsYesClicked");
		Assert.Equal(0, PlayerPrefs.GetInt("GDRPEnable"));
		Restart();
		Assert.True(Open<MainMenu>().GDPRPopup.activeSelf);
	}

	[Fact]
	public void SoundAndMusicToggleInMenuAndSettings()
	{
		SoundManager sound = SoundManager.Instance;
		Do("ToggleSoundButtonCallBack", "ToggleMusicButtonCallBack");
		// With both toggles off, all three audio sources are muted.
		Assert.False(sound.sound || sound.music);
		Assert.True(sound.oneshot.mute && sound.loop.mute && sound.BGM.mute);
		Assert.True(Open<MainMenu>().soundOff.activeSelf);
		// With music off, asking for the gameplay music leaves the main-menu clip in place.
		sound.Play_BGM(sound.gamePlayBGM);
		Assert.Equal(sound.mainMenuBGM, sound.BGM.clip);

		MenuManager.Instance.PushMenu(State.Settings);
		Do("ToggleSoundButtonCallBack", "ToggleMusicButtonCallBack");
		Assert.True(sound.sound && sound.music);
		Assert.False(sound.oneshot.mute || sound.BGM.mute);
		Assert.True(Open<Settings>().musicOn.activeSelf);
		Do("CloseButtonCallBack");
		AssertTop(State.MainMenu);
	}

	[Fact]
	public void QuitRateUsAndMoreGames()
	{
		Do("QuitButtonCallBack");
		AssertTop(State.QuitPopup);
		Do("NoBtnCallBack");
		AssertTop(State.MainMenu);
		// Rate us returns to the main menu on either answer, and only Yes opens the store page.
		Do("RateUsButtonCallBack", "NoBtnCallBack");
		AssertTop(State.MainMenu);
		Do("RateUsButtonCallBack", "YesBtnCallBack");
		AssertTop(State.MainMenu);
		Assert.Equal(1, Printed("open market://details?id=com.example.checkoutgame"));
		Do("MoreGamesButtonCallBack");
		Assert.Equal(1, Printed("open https://play.google.com/store/apps/developer?id=Example%20Developer&hl=en"));

		OpenLevel(1, 0);
		// Rate us from pause and from settings each open the page, so it prints twice, and play
		// resumes.
		Do("PlayButtonCallBack", "PauseButtonCallBack", "RateUsButtonCallBack", "ResumeButtonCallBack");
		Do("SettingsButtonCallBack", "RateUsButtonCallBack", "CloseButtonCallBack");
		Assert.Equal(2, Printed("open market://details?id=com.brilalio.newyear.sale.cashier.fashion"));
		AssertTop(State.GamePlay);

		bool quit = false;
		System.Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		// Quitting from the main menu raises Application.quitting and prints quit once.
		Do("PauseButtonCallBack", "HomeButtonCallBack", "QuitButtonCallBack", "YesBtnCallBack");
		Application.quitting -= onQuit;
		Assert.True(quit);
		Assert.Equal(1, Printed("quit"));
	}

	[Fact]
	public void MenusOpenOnceAndTheStatesFollowTheStack()
	{
		// Back from mode selection destroys it, and the main menu is not opened a second time.
		Do("PlayBtnCallBack", "BackButtonCallBack");
		Assert.Single(Engine.Objects, o => o.name == "MainMenu");
		AssertTop(State.MainMenu);
		Assert.Null(Open<ScenarioSelection>());
		Do("StoreButtonCallBack");
		// The store records the main menu as the state to return to.
		Assert.Equal(State.MainMenu, Game.previousState);
		Do("CloseStore");
		AssertTop(State.MainMenu);
	}

	[Fact]
	public void ModeAndLevelOpenTheLevelUnderItsTargetScreen()
	{
		Game.level = 15;
		Game.levelTwo = 63;
		Do("PlayBtnCallBack", "CategoryButtonCallBack 1");
		AssertTop(State.LevelSelection);
		// Level selection starts at the highest unlocked level, 15.
		Assert.Equal(15, Open<LevelSelection>().levelNumber);
		Do("SelectLevelButtonCallBack 4");
		AssertTop(State.TargetScreen);
		Assert.Equal(State.GamePlay, Game.previousState);
		Assert.Equal(4, Open<GamePlay>().level);
		// Index 4 is shown as level 5.
		Assert.Equal("Level : 5", Open<Target>().level.text);
		Do("HomeButtonCallBack");
		AssertTop(State.MainMenu);

		Do("PlayBtnCallBack", "CategoryButtonCallBack 2");
		// Mode 2 levels are offset by 60: 63 - 60 = 3, and index 2 opens level 60 + 2 = 62.
		Assert.Equal(3, Open<LevelSelection>().levelNumber);
		Do("SelectLevelButtonCallBack 2");
		Assert.Equal(State.Shopping, Game.previousState);
		Assert.Equal(62, Open<Shopping>().level);
		Assert.Null(Open<GamePlay>());
	}

	[Fact]
	public void TargetScreenSellsAndPaysBags()
	{
		OpenLevel(1, 0);
		Target target = Open<Target>();
		Assert.Equal("10", target.bagCount.text);
		Assert.Equal("Customers : 2", target.customers.text);
		Assert.False(target.highlighter.activeSelf);
		Do("BuyPowerUpButtonCallBack 0", "BuyPowerUpButtonCallBack 1");
		// Bag and candy together cost 200 - 98 = 102 coins.
		Assert.Equal(new[] { 98, 11, 2 }, new[] { Game.coins, Game.bags, Game.candies });
		Assert.Equal("11", Open<GamePlay>().uiBagCountText.text);
		// The ice cream costs more than the 98 coins left.
		Do("BuyPowerUpButtonCallBack 2");
		AssertTop(State.InsufficientCoinsPopup);
		// A bag bought in the store shows in the level's bag count too.
		Do("CloseButtonCallBack", "StoreButtonCallBack", "BuyPowerUpButtonCallBack 0");
		Assert.Equal("12", Open<GamePlay>().uiBagCountText.text);
		Do("CloseStore");

		Game.bags = 1;
		target.UpdateUI();
		// With one bag the bag offer is highlighted, and Play is refused.
		Assert.True(target.highlighter.activeSelf);
		Do("PlayButtonCallBack");
		AssertTop(State.InsufficientBagsPopup);
		Do("CloseButtonCallBack");
		Game.bags = 5;
		Do("PlayButtonCallBack", "wait 1.1");
		AssertTop(State.GamePlay);
		// With 5 bags, Play takes one per customer of level 0: 5 - 2 = 3.
		Assert.Equal(3, Game.bags);
		Assert.True(Customer.Instance.transform.GetChild(0).gameObject.activeSelf);

		Do("PauseButtonCallBack", "HomeButtonCallBack");
		OpenLevel(2, 0);
		Do("HomeButtonCallBack");
		AssertTop(State.MainMenu);
	}

	[Fact]
	public void LockedLevelsAndCoveredMenusTakeNoTap()
	{
		Do("PlayBtnCallBack", "CategoryButtonCallBack 1", "SelectLevelButtonCallBack 5");
		AssertTop(State.LevelSelection);
		// Index 5 is level 6, locked for a new player, so level selection stays on top.
		Assert.Equal(1, Printed("level 6 is locked"));
		Do("SelectLevelButtonCallBack 0", "PlayBtnCallBack");
		AssertTop(State.TargetScreen);
		// The main menu's play line goes unanswered once the target screen is on top.
		Assert.Equal(1, Printed("nothing on screen answers PlayBtnCallBack"));

		Game.level = 21;
		Do("HomeButtonCallBack");
		OpenLevel(1, 20);
		Do("wait 0.1", "PlayButtonCallBack");
		AssertTop(State.MachineUnlockPopup);
		// The unlock popup covers the target screen, so its Play goes unanswered.
		Assert.Equal(1, Printed("nothing on screen answers PlayButtonCallBack"));
	}

	[Fact]
	public void StoreSellsPowerUpsAndMachines()
	{
		Game.coins = 2100;
		Do("UpgradesButtonCallBack");
		Store store = Open<Store>();
		// Upgrades opens the store on tab 2; switching to tab 1 hides it.
		Assert.True(store.storeTabs[2].activeSelf);
		Do("TabSwitch 1", "BuyPowerUpButtonCallBack 0", "BuyPowerUpButtonCallBack 1", "BuyPowerUpButtonCallBack 2");
		Assert.False(store.storeTabs[2].activeSelf);
		Assert.Equal(new[] { "11", "2", "2" }, new[] { store.uiBagCountText.text, store.uiCandyCountText.text, store.uiIcecreamCountText.text });
		// After the three buys, fewer than the card reader's 2000 coins remain.
		Do("BuyPowerUpButtonCallBack 3");
		AssertTop(State.InsufficientCoinsPopup);
		Game.coins = 2000;
		Do("CloseButtonCallBack", "BuyPowerUpButtonCallBack 3");
		AssertTop(State.PurchaseSuccessfulPopup);
		// A second press changes nothing: coins stay 0, cardReader stays 1 and its buy button is
		// no longer interactable.
		Do("CloseButtonCallBack", "BuyPowerUpButtonCallBack 3");
		AssertTop(State.PurchaseSuccessfulPopup);
		Assert.Equal(new[] { 0, 1 }, new[] { Game.coins, Game.cardReader });
		Assert.False(store.cardReaderBuy.interactable);
		// Free coins shows the rewarded popup after 0.2 seconds.
		Do("CloseButtonCallBack", "FreeCoinsButtonCallBack", "wait 0.2");
		Assert.True(store.rewardedPopup.activeSelf);
		Do("CloseStore");
		AssertTop(State.MainMenu);
	}

	[Fact]
	public void InsufficientPopupsCloseOfferCoinsAndSellPowerUps()
	{
		MenuManager.Instance.PushMenu(State.InsufficientBagsPopup);
		// Reached from the main menu, the bag popup offers free coins and closes back to the main
		// menu.
		Do("FreeCoinsButtonCallBack");
		Assert.True(Open<InsufficientBags>().rewardedPopup.activeSelf);
		Do("CloseButtonCallBack");
		AssertTop(State.MainMenu);

		OpenLevel(1, 0);
		MenuManager.Instance.PushMenu(State.InsufficientPowerupsPopup);
		Do("BuyPowerUpButtonCallBack 1");
		Assert.Equal("2", Open<InsufficientPowerups>().uiCandyCountText.text);
		Do("BuyPowerUpButtonCallBack 2");
		AssertTop(State.InsufficientCoinsPopup);
		// Once the coins popup is closed, the rewarded free coins bring the saved count to 200,
		// which the ice cream then spends.
		Do("FreeCoinsButtonCallBack", "CloseButtonCallBack", "FreeCoinsButtonCallBack", "wait 0.2");
		Assert.True(Open<InsufficientCoins>() == null);
		Assert.Equal(200, PlayerPrefs.GetInt("coins", 0));
		Do("BuyPowerUpButtonCallBack 2", "CloseButtonCallBack");
		Assert.Equal(new[] { 0, 2 }, new[] { Game.coins, Game.icecreams });
		AssertTop(State.TargetScreen);
	}

	[Fact]
	public void MachineUnlockPopupSellsTheLevelsMachine()
	{
		Game.level = 41;
		Game.coins = 6000;
		OpenLevel(1, 40);
		Do("wait 0.1");
		AssertTop(State.MachineUnlockPopup);
		Do("BuyCoinsButtonCallBack");
		AssertTop(State.Store);
		Do("CloseStore", "BuyNowButtonCallBack");
		AssertTop(State.PurchaseSuccessfulPopup);
		// The level-41 machine costs all 6000 coins and appears in the level.
		Assert.Equal(new[] { 0, 1 }, new[] { Game.coins, Game.barcodeReader });
		Assert.True(Open<GamePlay>().barcodeReader.activeSelf);
		Do("CloseButtonCallBack", "HomeButtonCallBack");

		Game.level = 21;
		OpenLevel(1, 20);
		// With no coins the level-21 machine cannot be bought; Buy later reaches the target screen
		// and cardReader stays 0.
		Do("wait 0.1", "BuyNowButtonCallBack");
		AssertTop(State.InsufficientCoinsPopup);
		Do("CloseButtonCallBack", "BuyLaterButtonCallBack");
		AssertTop(State.TargetScreen);
		Assert.Equal(0, Game.cardReader);
	}
}
