/*
 * Plays checkout levels by sending input lines through Do, finding live menus with Open and
 * checking the game state with AssertTop, each test starting from a fresh game and saved-progress
 * file. The assertions follow coins, bags, stars and power-ups through serving customers, the
 * timer, pause, the level-complete and level-failed choices, machine repair and the lock popups,
 * and Restart shows what was saved.
 */
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class CheckoutTests : GameTest
{
	// Level 0: two customers of two items each.
	void StartLevel(int level)
	{
		OpenLevel(1, level);
		// By 1.1 seconds of game time after Play the game is in GamePlay, so the callers can act
		// on customers straight away.
		Do("PlayButtonCallBack", "wait 1.1");
	}

	[Fact]
	public void ACheckoutLevelIsPlayedThroughAndSaved()
	{
		StartLevel(0);
		// A new player has 10 bags and level 0 takes one per customer: 10 - 2 = 8.
		Assert.Equal(8, Game.bags);
		ServeCustomer();
		Assert.Equal("1", Open<GamePlay>().uiCustomerCountText.text);
		ServeCustomer();
		Do("wait 0.1");
		AssertTop(State.LevelComplete);
		int total = Open<GamePlay>().total;
		// The bounds equal four items at 1 each (4) and at 19 each (76).
		Assert.InRange(total, 4, 76);
		// Earnings add to the starting 200 coins, level rises to 2 and level 0 earns three stars.
		Assert.Equal(new[] { 200 + total, 2, 3 }, new[] { Game.coins, Game.level, GameStats.levelStars[0] });
		Assert.Equal(total.ToString(), Open<LevelComplete>().coinsEarned.text);
		// Restart reloads from the saved-progress file, so the next line checks only stored
		// values.
		Restart();
		Assert.Equal(new[] { 200 + total, 2, 3, 8 }, new[] { Game.coins, Game.level, Game.stars, Game.bags });
	}

	[Fact]
	public void TheAmountMustMatchAndTheScannerEntersIt()
	{
		StartLevel(0);
		Do("CustomerStandOnCounter", "OrderAtFinalPosition");
		GamePlay level = Open<GamePlay>();
		int price = OrderController.instance.orderPrice;
		Type(price + 1);
		// A wrong amount is refused: nothing is added, the add button stays enabled and both items
		// remain.
		Do("AddButtonCallBack", "drop Bag");
		Assert.Equal(0, level.total);
		Assert.True(level.addButton.GetComponent<UnityEngine.UI.Button>().enabled);
		Assert.Equal(2, Customer.Instance.itemCounter);
		Type(price);
		// The second press adds nothing: the total is exactly one item's price.
		Do("AddButtonCallBack", "AddButtonCallBack", "drop Bag");
		Assert.Equal(price, level.total);
		Assert.Equal(price.ToString(), level.moneyOnMachine.text);
		Assert.Equal(1, Customer.Instance.itemCounter);

		// Without a barcode reader the scanner only opens its lock popup; once barcodeReader is 1
		// it enters the next price with nothing typed.
		Do("ScannerButtonCallBack");
		AssertTop(State.ScannerLock);
		Do("CloseClicked");
		Game.barcodeReader = 1;
		Do("ScannerButtonCallBack", "AddButtonCallBack", "drop Bag");
		Assert.Equal(price + OrderController.instance.orderPrice, level.total);
		Assert.True(Customer.Instance.reciept.gameObject.activeSelf && level.cashMachineOpen.activeSelf);
		// After the last item, dropping the wallet clears the amount on the machine and hides the
		// timer.
		Do("drop wallet");
		Assert.Equal("", level.moneyOnMachine.text);
		Assert.False(level.timer.activeSelf);
	}

	[Fact]
	public void PowerUpsRefillTheTimerAndRunningOutOffersSaveMe()
	{
		StartLevel(0);
		Do("CustomerStandOnCounter", "wait 10.6");
		GamePlay level = Open<GamePlay>();
		// Only 10 of the 10.6 seconds count against the bar; were customerTime 40, the bar would
		// read 1 - 10/40 = 0.75.
		Assert.Equal(1 - 10f / level.customerTime, level.timerBar.fillAmount, 3);
		// Each power-up refills the bar, spending the single candy and ice cream a new player has.
		Do("Candy");
		Assert.Equal(1, level.timerBar.fillAmount);
		Do("wait 20", "Icecream");
		Assert.Equal(1, level.timerBar.fillAmount);
		Assert.Equal(new[] { 0, 0 }, new[] { Game.candies, Game.icecreams });

		Game.candies = 1;
		Do("wait 45");
		AssertTop(State.SaveMePopup);
		// The save-me offer spends the one candy and resumes play at half a bar.
		Do("CandyButtonCallBack");
		AssertTop(State.GamePlay);
		Assert.Equal(0.5f, level.timerBar.fillAmount);
		Do("wait 25");
		AssertTop(State.SaveMePopup);
		// With none left, each offer opens the insufficient popup; closing it and then the save-me
		// popup fails the level.
		Do("CandyButtonCallBack");
		AssertTop(State.InsufficientPowerupsPopup);
		Do("CloseButtonCallBack", "IceCreamButtonCallBack");
		AssertTop(State.InsufficientPowerupsPopup);
		Do("CloseButtonCallBack", "CloseButtonCallBack");
		AssertTop(State.LevelFailed);
	}

	[Fact]
	public void PauseAndSettingsStopTimeAndRestoreIt()
	{
		StartLevel(0);
		GamePlay first = Open<GamePlay>();
		// Pause stops time and lowers the music to 0.1; resume restores 1, 0.4 and 0.5.
		Do("PauseButtonCallBack");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0.1f, SoundManager.Instance.BGM.volume);
		Do("ResumeButtonCallBack");
		Assert.Equal(new[] { 1, 0.4f, 0.5f }, new[] { Time.timeScale, SoundManager.Instance.BGM.volume, SoundManager.Instance.oneshot.volume });
		Do("SettingsButtonCallBack");
		Assert.Equal(0, Time.timeScale);
		Do("CloseButtonCallBack");
		Assert.Equal(1, Time.timeScale);

		// Replay destroys the old GamePlay, which then compares equal to null, and leaves exactly
		// one in the scene.
		Do("PauseButtonCallBack", "ReplayButtonCallBack");
		AssertTop(State.TargetScreen);
		Assert.True(first == null);
		Assert.Single(Engine.Objects, o => o.name == "GamePlay");
		// Going home mid-customer and waiting 60 seconds ends at the main menu with its own music.
		Do("PlayButtonCallBack", "wait 1.1", "CustomerStandOnCounter", "PauseButtonCallBack", "HomeButtonCallBack", "wait 60");
		AssertTop(State.MainMenu);
		Assert.Equal(SoundManager.Instance.mainMenuBGM, SoundManager.Instance.BGM.clip);
	}

	[Theory]
	[InlineData(60, 3)]
	[InlineData(59, 2)]
	[InlineData(29, 1)]
	public void LevelCompleteGivesStarsByTime(float timeTaken, int stars)
	{
		OpenLevel(1, 0);
		Open<GamePlay>().timeTaken = timeTaken;
		MenuManager.Instance.PushMenu(State.LevelComplete);
		Do("wait 0.1");
		Assert.Equal(stars, GameStats.levelStars[0]);
		Assert.Equal(stars, System.Array.FindAll(Open<LevelComplete>().goldStars, s => s.activeSelf).Length);
	}

	[Fact]
	public void LevelCompleteAndFailedLeadOn()
	{
		OpenLevel(1, 0);
		MenuManager.Instance.PushMenu(State.LevelComplete);
		Do("wait 0.1", "ReplayButtonCallBack");
		AssertTop(State.TargetScreen);
		Assert.Equal(State.GamePlay, Game.previousState);
		MenuManager.Instance.PushMenu(State.LevelComplete);
		// Next goes to level selection; completing level 0 unlocked level 2.
		Do("wait 0.1", "NextLevelButtonCallBack");
		AssertTop(State.LevelSelection);
		Assert.Equal(new[] { 1, 2 }, new[] { Game.currentLevel, Game.level });
		// Completing level 1 unlocks level 3, and Home from there keeps it.
		Do("SelectLevelButtonCallBack 1");
		MenuManager.Instance.PushMenu(State.LevelComplete);
		Do("wait 0.1", "HomeButtonCallBack");
		AssertTop(State.MainMenu);
		Assert.Equal(3, Game.level);

		OpenLevel(1, 0);
		MenuManager.Instance.PushMenu(State.LevelFailed);
		Do("ReplayButtonCallBack");
		AssertTop(State.TargetScreen);
		MenuManager.Instance.PushMenu(State.LevelFailed);
		Do("HomeButtonCallBack");
		AssertTop(State.MainMenu);
		Assert.Equal(3, Game.level);
		MenuManager.Instance.PushMenu(State.LevelFailed);
		// Next from a failed level opens the following level's target screen without unlocking
		// more; at currentLevel 59 it stays at 59.
		Do("NextLevelButtonCallBack");
		AssertTop(State.TargetScreen);
		Assert.Equal(State.GamePlay, Game.previousState);
		Assert.Equal(new[] { 1, 3 }, new[] { Game.currentLevel, Game.level });
		Game.currentLevel = 59;
		MenuManager.Instance.PushMenu(State.LevelFailed);
		Do("NextLevelButtonCallBack");
		Assert.Equal(59, Game.currentLevel);
	}

	[Theory]
	[InlineData(14, 500)]
	[InlineData(34, 1000)]
	[InlineData(50, 1500)]
	public void BrokenMachinesAreRepairedAtTheirPrice(int levelNumber, int price)
	{
		// One coin short of the repair price, with the level unlocked by setting level to its
		// number plus one.
		Game.coins = price - 1;
		Game.level = levelNumber + 1;
		OpenLevel(1, levelNumber);
		Do("wait 0.1");
		AssertTop(State.MachineRepairPopup);
		Assert.Equal(0, Time.timeScale);
		Do("RepairNowButtonCallBack");
		AssertTop(State.InsufficientCoinsPopup);
		Do("CloseButtonCallBack", "BuyCoinsButtonCallBack");
		AssertTop(State.Store);
		Game.coins = price;
		Do("CloseStore", "RepairNowButtonCallBack");
		AssertTop(State.TargetScreen);
		// The exact price leaves 0 coins and sets exactly one of the three broken-machine flags;
		// the level then opens straight to its target screen.
		Assert.Equal(new[] { 0, 1 }, new[] { Game.coins, Game.brokenMachine + Game.brokenMachine2 + Game.brokenMachine3 });
		Do("HomeButtonCallBack");
		OpenLevel(1, levelNumber);
		Do("wait 0.1");
		AssertTop(State.TargetScreen);
	}

	[Fact]
	public void MachineRepairHomeLeavesTheLevel()
	{
		// Home from the repair popup restores time and destroys both the level and its target
		// screen.
		Game.level = 15;
		OpenLevel(1, 14);
		Do("wait 0.1", "HomeButtonCallBack", "wait 60");
		AssertTop(State.MainMenu);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Open<GamePlay>() == null && Open<Target>() == null);
	}

	[Fact]
	public void LockPopupsStopTimeOfferTheStoreAndRefreshTheMachines()
	{
		StartLevel(0);
		// Without a card reader its button opens a lock popup and stops time.
		Do("CardReaderButtonCallBack");
		AssertTop(State.CardLock);
		Assert.Equal(0, Time.timeScale);
		Do("OpenStore");
		Assert.True(Open<Store>().storeTabs[2].activeSelf);
		Game.coins = 2000;
		// Store item 3 is the card reader, which is shown once play resumes.
		Do("BuyPowerUpButtonCallBack 3", "CloseButtonCallBack", "CloseStore", "CloseClicked");
		AssertTop(State.GamePlay);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Open<GamePlay>().cardReader.activeSelf);
		Do("ScannerButtonCallBack", "OpenStore");
		Assert.Equal(State.ScannerLock, Game.previousState);
	}
}
