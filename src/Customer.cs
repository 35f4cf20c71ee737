using UnityEngine;

/// <summary>
/// The checkout's customers: child n of this object is customer n, walking in with the first of
/// its TransitionMoves and away with the second.
/// </summary>
public class Customer : MonoBehaviour
{
	public static Customer Instance;
	public Animation[] customers;
	public OrderDragable reciept;
	public GameObject wallet;

	//the number of the current customer in front of the counter
	public int CustomerNumber;
	//the items of the current customer still to be bagged
	public int itemCounter;

	void Awake()
	{
		Instance = this;
	}

	public void SelectCustomer()
	{
		transform.GetChild(CustomerNumber).gameObject.SetActive(true);
		transform.GetChild(CustomerNumber).GetComponents<TransitionMove>()[0].playForward();
		customers[CustomerNumber].Play("Walk");
		SoundManager.Instance.Play_Loop(SoundManager.Instance.footstep);
	}

	//At the end of the walk-in
	public void CustomerStandOnCounter()
	{
		SoundManager.Instance.loop.Stop();
		customers[CustomerNumber].Stop();
		customers[CustomerNumber].Play("Idle");
		itemCounter = GamePlay.Instance.noOfItems;
		OrderController.instance.PrepareOrder();
		GamePlay.Instance.StartTimer();
	}

	// Every item is bagged: the customer pays and waits for the receipt.
	public void OrderComplete()
	{
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.currency2);
		GamePlay.Instance.cashMachineOpen.SetActive(true);
		reciept.gameObject.SetActive(true);
		wallet.SetActive(true);
		reciept.GetComponent<TransitionScale>().enabled = true;
		if (GamePlay.Instance.tutorial == 1)
		{
			GamePlay.Instance.tutReceipt.SetActive(true);
		}
	}

	//At the end of the walk-away
	public void NextCustomerAppear()
	{
		transform.GetChild(CustomerNumber).gameObject.SetActive(false);
		GamePlay.Instance.noOfCustomers--;
		GamePlay.Instance.UpdateHUD();

		if (GamePlay.Instance.noOfCustomers > 0)
		{
			CustomerNumber++;
			SelectCustomer();
		}
		else
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.LevelComplete);
		}
	}
}
