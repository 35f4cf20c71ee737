using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The checkout screen: customers bring their items to the counter, the player enters each price
/// and bags the item, then hands over the receipt. Shopping is its twin for the shopping round.
/// </summary>
public class GamePlay : BaseMenu
{
	private static GamePlay instance = null;
	public static GamePlay Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.FindObjectOfType<GamePlay>();
			}
			return instance;
		}
	}
	public int noOfItems, noOfCustomers, customerTime, customers, level;
	// The coins that the level pays out; each item's price is added as it is entered.
	public int total;
	public int itemPriceLow = 1, itemPriceHigh = 20;
	public Text uiCoinsText, uiCustomerCountText, uiCandyCountText, uiBagCountText, uiIcecreamCountText, moneyOnMachine;
	public GameObject candyButton, icecreamButton, tutNumbers, tutItem, tutReceipt, tutBarcode, tutIcecream, tutCandy;
	public int tutorial;
	public GameObject poof, starBurst3, timer, calculator, addButton, barcodeReader, cardReader, cashMachineOpen;
	public OrderController orderController;
	public Customer customer;
	bool isPlaying;

	public Image timerBar;
	public float timeTaken;

	void Start()
	{
		isPlaying = false;
		level = GameManager.Instance.currentLevel;
		// Levels 0 to 5 and 60 to 64 count as tutorial levels and show the hint overlays.
		if (level <= 5 || (level >= 60 && level < 65))
		{
			tutorial = 1;
		}
		else
		{
			tutorial = 0;
		}
		GetLevelDetails();
		UpdateHUD();
		SoundManager.Instance.Play_BGM(SoundManager.Instance.gamePlayBGM);
		orderController.gameObject.SetActive(true);
		OrderController.SetInstance(orderController);
		customer.gameObject.SetActive(true);
		UpdateMachineStatus();

		// The machines of levels 14, 34 and 50 are broken until repaired.
		if ((level == 14 && GameManager.Instance.brokenMachine == 0) ||
			(level == 34 && GameManager.Instance.brokenMachine2 == 0) ||
			(level == 50 && GameManager.Instance.brokenMachine3 == 0))
		{
			Time.timeScale = 0;
			MenuManager.Instance.PushMenu(GameManager.GameState.MachineRepairPopup);
		}
		// With no menu opened over the level (a shopping round is followed by the checkout alone,
		// with no target screen), play starts here.
		if (GameManager.Instance.currentState == GameManager.GameState.GamePlay)
		{
			Play();
		}
	}

	public void Play()
	{
		StartCoroutine("Wait");
	}

	void GetLevelDetails()
	{
		noOfItems = GameStats.customerItemCount[level];
		customerTime = GameStats.customerTime[level];
		noOfCustomers = GameStats.customerCount[level];
		customers = noOfCustomers;
	}

	public void UpdateMachineStatus()
	{
		barcodeReader.SetActive(GameManager.Instance.barcodeReader == 1);
		cardReader.SetActive(GameManager.Instance.cardReader == 1);
	}

	public void ScannerButtonCallBack()
	{
		if (GameManager.Instance.barcodeReader == 1)
		{
			SoundManager.Instance.Play_OneShot(SoundManager.Instance.bell);
			calculator.GetComponent<Calculator>().Scan();
		}
		else
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.ScannerLock);
		}
	}

	public void CardReaderButtonCallBack()
	{
		if (GameManager.Instance.cardReader == 0)
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.CardLock);
		}
	}

	public void StartTimer()
	{
		timer.SetActive(true);
		timerBar.fillAmount = 1;
		isPlaying = false;
		StartCoroutine("Timer");
	}

	public void StartTimerAgain()
	{
		timer.SetActive(true);
		isPlaying = false;
		StartCoroutine("Timer");
	}

	public void StopTimer()
	{
		SoundManager.Instance.loop.Stop();
		// Adds this customer's share of the remaining time as a percentage, so serving every
		// customer with a full bar totals 100.
		timeTaken += timerBar.fillAmount * 100 / customers;
		timer.SetActive(false);
		StopCoroutine("Timer");
	}

	IEnumerator Timer()
	{
		yield return new WaitForSeconds(0.5f);
		while (true)
		{
			yield return new WaitForSeconds(1f);
			timerBar.fillAmount -= 1f / customerTime;

			// Below 0.3 the clock ticks and the power-ups the player has pulse.
			if (timerBar.fillAmount < 0.3f && !isPlaying)
			{
				isPlaying = true;
				SoundManager.Instance.Play_Loop(SoundManager.Instance.clock);
				if (GameManager.Instance.candies >= 1)
				{
					candyButton.GetComponent<TransitionScale>().enabled = true;
					if (tutorial == 1)
					{
						tutCandy.SetActive(true);
					}
				}
				if (GameManager.Instance.icecreams >= 1)
				{
					icecreamButton.GetComponent<TransitionScale>().enabled = true;
					if (tutorial == 1)
					{
						tutIcecream.SetActive(true);
					}
				}
			}

			if (timerBar.fillAmount == 0)
			{
				timer.SetActive(false);
				MenuManager.Instance.PushMenu(GameManager.GameState.SaveMePopup);
				StopCoroutine("Timer");
			}
		}
	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds(1f);
		customer.SelectCustomer();
		StopCoroutine("Wait");
	}

	public void UpdateHUD()
	{
		uiCoinsText.text = (GameManager.Instance.coins).ToString();
		uiCustomerCountText.text = noOfCustomers.ToString();
		uiCandyCountText.text = (GameManager.Instance.candies).ToString();
		uiIcecreamCountText.text = (GameManager.Instance.icecreams).ToString();
		uiBagCountText.text = (GameManager.Instance.bags).ToString();
	}

	public void PauseButtonCallBack()
	{
		GameManager.Instance.lightbulb.SetActive(false);
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
		MenuManager.Instance.PushMenu(GameManager.GameState.Pause);
		Time.timeScale = 0;
	}

	public void SettingsButtonCallBack()
	{
		GameManager.Instance.lightbulb.SetActive(false);
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
		MenuManager.Instance.PushMenu(GameManager.GameState.Settings);
		Time.timeScale = 0;
	}

	// Refills the bar; spent only while the countdown is shown.
	public void Icecream()
	{
		if (GameManager.Instance.icecreams >= 1 && timer.activeSelf)
		{
			SoundManager.Instance.loop.Stop();
			SoundManager.Instance.Play_OneShot(SoundManager.Instance.icecream);
			icecreamButton.GetComponent<TransitionScale>().enabled = false;
			starBurst3.SetActive(true);
			if (tutorial == 1)
			{
				tutIcecream.SetActive(false);
			}
			GameManager.Instance.icecreams--;
			timerBar.fillAmount = 1;
			UpdateHUD();
			StartCoroutine("ResetStarBurst");
		}
	}

	// Adds half a bar, capped at full.
	public void Candy()
	{
		if (GameManager.Instance.candies >= 1 && timer.activeSelf)
		{
			SoundManager.Instance.loop.Stop();
			SoundManager.Instance.Play_OneShot(SoundManager.Instance.candy);
			candyButton.GetComponent<TransitionScale>().enabled = false;
			starBurst3.SetActive(true);
			if (tutorial == 1)
			{
				tutCandy.SetActive(false);
			}
			GameManager.Instance.candies--;
			timerBar.fillAmount = Mathf.Min(timerBar.fillAmount + 0.5f, 1);
			UpdateHUD();
			StartCoroutine("ResetStarBurst");
		}
	}

	public void ResetPoofEffect()
	{
		StartCoroutine("ResetPoof");
	}

	IEnumerator ResetPoof()
	{
		yield return new WaitForSeconds(0.5f);
		poof.SetActive(false);
	}

	public void ResetStars()
	{
		StartCoroutine("ResetStarBurst");
	}

	IEnumerator ResetStarBurst()
	{
		yield return new WaitForSeconds(0.75f);
		starBurst3.SetActive(false);
	}
}
