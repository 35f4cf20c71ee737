/*
 * Runs the shopping mode for one level. It reads item count, customer count and time per customer
 * from GameStats for the current level, then serves customers in order. Play waits a second and
 * calls SelectCustomer. Animation events then call CustomerStandOnCounter, which lays out items
 * through OrderController and starts the timer, and NextCustomerAppear, which clears the counter
 * and moves on or ends the level. ItemClick sends tapped items to the cart and calls OrderComplete
 * when the customer's count reaches zero. Candy and Icecream refill the timer bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Shopping : BaseMenu
{
	private static Shopping instance = null;
	/// <summary>
	/// Looked up once with FindObjectOfType and cached; it stays null while no Shopping exists in
	/// the scene.
	/// </summary>
	public static Shopping Instance
	{

		get
		{
			if (instance == null)
			{
				instance = GameObject.FindObjectOfType<Shopping>();
			}
			return instance;
		}

	}
	public int noOfItems, noOfCustomers, customerTime, customers, level;
	public Text uiCoinsText, uiCustomerCountText, uiCandyCountText, uiBagCountText, uiIcecreamCountText;
	public GameObject candyButton, icecreamButton, tutClickItem, tutIcecream, tutCandy;
	public int tutorial;
	public GameObject[] background;
	public Animation[] customerAnimation;
	public GameObject poof, cart, starBurst, timer;
	public OrderController[] orderControllers;
	public CustomerShopping[] customer;
	bool isPlaying;

	public Image timerBar;
	public float timeTaken;

	//number of customers in the server area
	public static int n;

	//the number of the current customer in front of the counter
	public int CustomerNumber;
	//the counter to ensure that the current the total item value of the customer is in the bag
	public int itemCounter;
	public int positionIndex;

	private Shopping()
	{
	}

	void Start()
	{
		isPlaying = false;
		level = GameManager.Instance.currentLevel;
		// Levels 0 to 5 and 60 to 64 show tutorial hints.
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
		background[0].SetActive(true);
		orderControllers[0].gameObject.SetActive(true);
		// Points the shared OrderController.instance at this mode's controller before any customer
		// arrives.
		OrderController.SetInstance(orderControllers[0]);


		// n is static, so it must be reset here or a replayed level would start from the previous
		// level's last customer.
		n = 0;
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
		// customers keeps the level's total for StopTimer's average while noOfCustomers counts
		// down.
		customers = noOfCustomers;
	}

	public void StartTimer()
	{
		Debug.Log("start");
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

		// Adds this customer's share of a score out of 100. With 0.6 of the bar left and 5
		// customers, 0.6*100/5 = 12; five full bars sum to 100.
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
			// Each second removes 1/customerTime of the bar. With customerTime 20 it drops 0.05
			// per tick and empties after about 20 ticks. Image.fillAmount is clamped to 0..1, so
			// it settles on exactly zero rather than going negative.
			timerBar.fillAmount -= 1f / customerTime;

			//If the timer reaches 0.3f then start the clock sound
			if (timerBar.fillAmount < 0.3f && !isPlaying)
			{
				// isPlaying keeps the clock loop and power-up prompts from restarting on every
				// tick; StartTimer and StartTimerAgain clear it.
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
		SelectCustomer();
		StopCoroutine("Wait");
	}

	public void SelectCustomer()
	{
		CustomerNumber = n;
		// Each customer starts with the level's full item count and the first cart slot.
		itemCounter = noOfItems;
		positionIndex = 0;

		customer[CustomerNumber].gameObject.SetActive(true);
		customerAnimation[CustomerNumber].Play("Push");
		SoundManager.Instance.Play_Loop(SoundManager.Instance.footstep);
	}

	//At the time of PUSH animation 4th frame
	public void CustomerStandOnCounter()
	{
		Debug.Log("Customer Stand");
		SoundManager.Instance.loop.Stop();
		customerAnimation[CustomerNumber].Stop();
		customerAnimation[CustomerNumber].Play("Idle");

		OrderController.instance.PrepareItems(noOfItems);
		StartTimer();

	}

	//At the time of PUSH animation last frame
	public void NextCustomerAppear()
	{
		customer[CustomerNumber].gameObject.SetActive(false);
		OrderController.instance.ResetItems();
		// Lowered before UpdateHUD, so the HUD shows the customers still to come.
		noOfCustomers--;

		UpdateHUD();

		if (noOfCustomers > 0)
		{
			n++;
			SelectCustomer();
		}
		else
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.GamePlay);
		}
	}

	public void OrderComplete()
	{
		customerAnimation[CustomerNumber].Stop();
		// The second TransitionMove moves the customer away from the counter.
		customer[CustomerNumber].gameObject.GetComponents<TransitionMove>()[1].playForward();
		customerAnimation[CustomerNumber].Play("Push");
		StopTimer();
	}

	public void ItemClick(int itemNumber)
	{
		// Only the current customer's items on the shelf take a tap, once each.
		Button button = OrderController.instance.items[itemNumber].GetComponent<Button>();
		if (!OrderController.instance.randomList.Contains(itemNumber) || !button.interactable)
		{
			return;
		}
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
		OrderController.instance.CheckItem(itemNumber);
		// The guard above checks this flag, so a second tap on the same item is ignored.
		button.interactable = false;
		MoveToCart(OrderController.instance.items[itemNumber]);
		itemCounter--;
		if (itemCounter == 0)
		{
			OrderComplete();
		}
	}

	public void MoveToCart(GameObject item)
	{
		customer[CustomerNumber].SetItemPosition(item, positionIndex);
		positionIndex++;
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
		// While timeScale is 0, the WaitForSeconds waits in Timer stop advancing, so the bar
		// freezes.
		Time.timeScale = 0;
	}

	public void SettingsButtonCallBack()
	{
		GameManager.Instance.lightbulb.SetActive(false);
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
		MenuManager.Instance.PushMenu(GameManager.GameState.Settings);
		Time.timeScale = 0;
	}

	public void Icecream()
	{
		if (GameManager.Instance.icecreams >= 1)
		{
			// Power-ups only act while a customer's timer is showing; otherwise nothing is spent.
			if (timer.activeSelf)
			{
				SoundManager.Instance.loop.Stop();
				SoundManager.Instance.Play_OneShot(SoundManager.Instance.icecream);
				icecreamButton.GetComponent<TransitionScale>().enabled = false;
				starBurst.SetActive(true);
				if (tutorial == 1)
				{
					tutIcecream.SetActive(false);
				}
				GameManager.Instance.icecreams--;
				// Ice cream always refills the bar to full.
				timerBar.fillAmount = 1;
				UpdateHUD();
				StartCoroutine("ResetStarBurst");
			}
		}
	}


	//Extra time
	public void Candy()
	{
		if (GameManager.Instance.candies >= 1)
		{
			if (timer.activeSelf)
			{
				SoundManager.Instance.loop.Stop();
				SoundManager.Instance.Play_OneShot(SoundManager.Instance.candy);
				candyButton.GetComponent<TransitionScale>().enabled = false;
				starBurst.SetActive(true);
				GameManager.Instance.candies--;
				if (tutorial == 1)
				{
					tutCandy.SetActive(false);
				}
				// Adds half a bar without going past full: 0.3 becomes 0.8, while 0.7 becomes 1.
				if (timerBar.fillAmount < 0.5f)
				{
					timerBar.fillAmount += 0.5f;
				}
				else
				{
					timerBar.fillAmount = 1;
				}
				UpdateHUD();
				StartCoroutine("ResetStarBurst");
			}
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
		StopCoroutine("ResetPoof");

	}

	public void ResetStars()
	{
		StartCoroutine("ResetStarBurst");
	}

	IEnumerator ResetStarBurst()
	{
		yield return new WaitForSeconds(0.75f);
		starBurst.SetActive(false);
		StopCoroutine("ResetStarBurst");

	}


}
