/*
 * Tests that play a shopping level end to end through the GameTest helpers. Each one opens level
 * (2, 0) with OpenLevel, sends button names, item clicks and timed waits through Do, and then
 * checks the top menu with AssertTop, the Shopping level from Open, and the static fields of Game,
 * OrderController and GameStats. Items a customer wants are read back from the status text by
 * Wanted, so each test follows whatever order the level deals out.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using State = GameManager.GameState;

public class ShoppingTests : GameTest
{
	// The item numbers that the status line shows on the shelf.
	static int[] Wanted()
	{
		string status = Program.Status();
		// The offset 13 is the length of "wants items: ", so a status ending "wants items: 4 7"
		// gives [4, 7]. A status without the phrase gives an empty array, which is how the tests
		// check that every wanted item was taken.
		int at = status.IndexOf("wants items: ");
		return at < 0 ? new int[0] : status.Substring(at + 13).Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
	}

	[Fact]
	public void AShoppingLevelIsPlayedThroughThenCheckedOut()
	{
		OpenLevel(2, 0);
		Do("PlayButtonCallBack", "wait 1.1");
		Assert.Equal(8, Game.bags);
		List<int> shopped = new List<int>();
		// Two customers, each wanting two items, are served in turn. The items they took must
		// reach OrderController.orderList in the same order.
		for (int customer = 0; customer < 2; customer++)
		{
			Do("CustomerStandOnCounter");
			int[] wanted = Wanted();
			Assert.Equal(2, wanted.Length);
			foreach (int item in wanted)
			{
				Do("ItemClick " + item);
			}
			Assert.Empty(Wanted());
			Assert.False(Open<Shopping>().timer.activeSelf);
			shopped.AddRange(wanted);
			Do("NextCustomerAppear");
		}
		AssertTop(State.GamePlay);
		Assert.Equal(shopped, OrderController.orderList);

		Do("wait 1.1");
		ServeCustomer();
		ServeCustomer();
		Do("wait 0.1");
		AssertTop(State.LevelComplete);
		Assert.Equal(4, OrderController.orderNo);
		// This compares the level counters and the stars stored at index 60 in one array, so a
		// mismatch shows all three values at once.
		Assert.Equal(new[] { 62, 1, 3 }, new[] { Game.levelTwo, Game.level, GameStats.levelStars[60] });
		Do("HomeButtonCallBack");
		Assert.Empty(OrderController.orderList);
	}

	[Fact]
	public void AFailedShoppingLevelLeadsToTheNextWhoseCheckoutStarts()
	{
		OpenLevel(2, 0);
		// Waiting 70 seconds passes the point where the time runs out, which the last test puts
		// before 45 seconds. Closing that popup and pressing next level loads level 61.
		Do("PlayButtonCallBack", "wait 1.1", "CustomerStandOnCounter", "wait 70", "CloseButtonCallBack", "NextLevelButtonCallBack");
		Assert.Equal(new[] { 61, 61 }, new[] { Open<Shopping>().level, Game.levelTwo });
		Do("PlayButtonCallBack", "wait 1.1");
		List<int> shopped = new List<int>();
		for (int customer = 0; customer < 2; customer++)
		{
			Do("CustomerStandOnCounter");
			int[] wanted = Wanted();
			shopped.AddRange(wanted);
			foreach (int item in wanted)
			{
				Do("ItemClick " + item);
			}
			Do("NextCustomerAppear");
		}
		Assert.Equal(shopped, OrderController.orderList);
		Do("wait 1.1");
		AssertTop(State.GamePlay);
		Assert.True(Customer.Instance.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void OnlyTheCustomersItemsTakeATapOnceEach()
	{
		OpenLevel(2, 0);
		Do("PlayButtonCallBack", "wait 1.1", "CustomerStandOnCounter");
		int[] wanted = Wanted();
		// This picks the lowest index from 0 to 19 that the customer does not want. It relies on
		// the shelf having such an item among its first 20 children.
		int other = Enumerable.Range(0, 20).First(i => !wanted.Contains(i));
		// The click on the unwanted item and the repeated click on the same wanted item must both
		// be ignored, so the counters stay at 1.
		Do("ItemClick " + other, "ItemClick " + wanted[0], "ItemClick " + wanted[0]);
		Shopping level = Open<Shopping>();
		Assert.Equal(1, level.itemCounter);
		Assert.Equal(1, level.positionIndex);
		Assert.True(OrderController.instance.transform.GetChild(wanted[0]).GetChild(0).gameObject.activeSelf);
		Assert.False(OrderController.instance.transform.GetChild(other).GetChild(0).gameObject.activeSelf);
		Assert.True(level.timer.activeSelf);
	}

	[Fact]
	public void ReplayingAnOldShoppingLevelUnlocksNothing()
	{
		// Progress is set beyond level (2, 1), so completing that level must leave both counters
		// unchanged.
		Game.levelTwo = 65;
		Game.level = 3;
		OpenLevel(2, 1);
		MenuManager.Instance.PushMenu(State.GamePlay);
		MenuManager.Instance.PushMenu(State.LevelComplete);
		Do("wait 0.1");
		Assert.Equal(new[] { 65, 3 }, new[] { Game.levelTwo, Game.level });
	}

	[Fact]
	public void RunningOutOfTimeWhileShoppingOffersSaveMe()
	{
		OpenLevel(2, 0);
		Do("PlayButtonCallBack", "wait 1.1", "CustomerStandOnCounter", "wait 45");
		AssertTop(State.SaveMePopup);
		Do("CandyButtonCallBack");
		AssertTop(State.Shopping);
		Assert.Equal(0.5f, Open<Shopping>().timerBar.fillAmount);
		// The second time the time runs out, the candy power-up is gone, so the
		// insufficient-powerups popup opens. Buying one brings the count back to "1".
		Do("wait 25", "IceCreamButtonCallBack", "wait 45", "CandyButtonCallBack");
		AssertTop(State.InsufficientPowerupsPopup);
		Do("BuyPowerUpButtonCallBack 1");
		Assert.Equal("1", Open<Shopping>().uiCandyCountText.text);
		Do("CloseButtonCallBack", "CandyButtonCallBack");
		AssertTop(State.Shopping);
	}
}
