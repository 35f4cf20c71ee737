/*
 * Store screen covering tab switching, coin purchases of bags, candies, ice creams and the two
 * checkout machines, and refreshing the game HUD behind it. Every purchase call saves through
 * GameManager.SetStats and re-runs UpdateStore. UpdateStore refreshes the counts on tab 1 and
 * lifts the machine locks on tab 2 once the player's level is high enough. Arriving from the
 * CardLock or ScannerLock state opens tab 2 directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using ConsoliData;
public class Store : BaseMenu
{
	public GameObject[] storeTabs;
	public GameObject dialogueBox, cardReaderLock, barcodeReaderLock;
	public Button cardReaderBuy, barcodeReaderBuy;
	public Text uiCandyCountText, uiBagCountText, uiIcecreamCountText;
	public GameObject rewardedPopup;


	// Use this for initialization
	void Start()
	{
		// Logs one analytics event each time the store opens.
		FirebaseAnalytics.LogEvent("Store");
		// Coming from the main menu slides in the dialogue box, and with upgrades set opens the
		// machines tab.
		if (GameManager.Instance.previousState == GameManager.GameState.MainMenu)
		{
			dialogueBox.GetComponent<TransitionMove>().enabled = true;
			if (GameManager.Instance.upgrades)
			{
				TabSwitch(2);
			}
		}
		else
		{
			dialogueBox.GetComponent<TransitionMove>().enabled = false;
		}
		if (GameManager.Instance.previousState == GameManager.GameState.CardLock ||
			GameManager.Instance.previousState == GameManager.GameState.ScannerLock)
		{
			TabSwitch(2);
		}
	}

	public void TabSwitch(int number)
	{
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
		// Hides every tab before showing the chosen one, so exactly one stays active; number must
		// be a valid index into storeTabs.
		for (int i = 0; i < storeTabs.Length; i++)
		{
			storeTabs[i].SetActive(false);
		}
		storeTabs[number].SetActive(true);
		UpdateStore();
	}

	public void UpdateStore()
	{
		if (storeTabs[1].activeSelf)
		{
			uiCandyCountText.text = GameManager.Instance.candies.ToString();
			uiIcecreamCountText.text = GameManager.Instance.icecreams.ToString();
			uiBagCountText.text = GameManager.Instance.bags.ToString();
		}
		if (storeTabs[2].activeSelf)
		{
			// The card reader unlocks at level 20 and the barcode reader at 40; this code only
			// ever hides the locks.
			if (GameManager.Instance.level >= 20)
			{
				cardReaderLock.SetActive(false);
			}
			if (GameManager.Instance.level >= 40)
			{
				barcodeReaderLock.SetActive(false);
			}
		}

	}

	public void CloseStore()
	{
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
		MenuManager.Instance.PopMenu();
	}

	void AdsDelayCallbackReward()
	{

		rewardedPopup.SetActive(true);
	}

	public void FreeCoinsButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
		Invoke("AdsDelayCallbackReward", 0.15f);
	}

	public void BuyPowerUpButtonCallBack(int powerUp)
	{
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
		switch (powerUp)
		{
			//bags
			case 0:
				// Prices are 2 coins for a bag, 100 for a candy, 200 for an ice cream, 2000 for
				// the card reader and 6000 for the barcode reader.
				if (GameManager.Instance.coins >= 2)
				{
					GameManager.Instance.coins -= 2;
					GameManager.Instance.bags += 1;
					UpdateStuff();
				}
				else
				{
					MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
				}
				break;

			//candies
			case 1:
				if (GameManager.Instance.coins >= 100)
				{
					GameManager.Instance.coins -= 100;
					GameManager.Instance.candies += 1;
					UpdateStuff();
				}
				else
				{
					MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
				}
				break;

			//icecreamss
			case 2:
				if (GameManager.Instance.coins >= 200)
				{
					GameManager.Instance.coins -= 200;
					GameManager.Instance.icecreams += 1;
					UpdateStuff();
				}
				else
				{
					MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
				}
				break;
			//card reader
			case 3:
				// A machine is bought once: its flag becomes 1 and its buy button is disabled. A
				// later press shows the success popup again without charging.
				if (GameManager.Instance.coins >= 2000 && GameManager.Instance.cardReader == 0)
				{
					GameManager.Instance.coins -= 2000;
					GameManager.Instance.cardReader = 1;
					cardReaderBuy.interactable = false;
					UpdateStuff();
					MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
				}
				else if (GameManager.Instance.cardReader == 1)
				{
					MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
				}
				else
				{
					// Reached only when the machine is not owned and coins fall short.
					MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
				}
				break;
			//barcode reader
			case 4:

				if (GameManager.Instance.coins >= 6000 && GameManager.Instance.barcodeReader == 0)
				{
					GameManager.Instance.coins -= 6000;
					GameManager.Instance.barcodeReader = 1;
					barcodeReaderBuy.interactable = false;
					UpdateStuff();
					MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
				}
				else if (GameManager.Instance.barcodeReader == 1)
				{
					MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
				}
				else
				{
					MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
				}
				break;

		}
		// Runs after every case, including a failed purchase or an unknown powerUp value.
		GameManager.Instance.SetStats();
		UpdateStore();

	}
	public void UpdateStuff()
	{
		// The game HUD behind the store is refreshed only when the store was opened from the level
		// screen; category 1 is the checkout mode and 2 the shopping mode.
		if (GameManager.Instance.previousState == GameManager.GameState.TargetScreen)
		{
			GameManager.Instance.SetStats();

			if (GameManager.Instance.currentCategory == 2)
			{
				Shopping.Instance.UpdateHUD();
			}
			else if (GameManager.Instance.currentCategory == 1)
			{
				GamePlay.Instance.UpdateHUD();
				GamePlay.Instance.UpdateMachineStatus();
			}
		}
	}
}
