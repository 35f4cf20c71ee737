/*
 * Lays out and feeds one customer's items at the counter. PrepareItems picks distinct child
 * indices from 0 to 19, moves those children to the slot positions, enables their buttons and also
 * appends each pick to the static orderList. Each PrepareOrder call shows one child, chosen at
 * random in category 1 or read from orderList in order, prices it and readies the calculator or
 * barcode reader. OrderDragableActive then makes that child draggable. ResetItems parks the picked
 * children off screen and empties randomList, while orderList persists until ClearList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class OrderController : MonoBehaviour {

	public static OrderController instance;
	public int orderActive, lastOrderNumber,orderPrice, range;
	public Transform[] positions;
	public GameObject[] calculatorButtons;
	public bool isCalculatorIn;
	public GameObject[] items;
	public List<int> randomList = new List<int>();

	//static keyword is used to ensure that the list retains its value 
	//even after Start() is called again, Awake() is called in-game only

	//Making it static ensures that the list doesnt start again from 0,
	//instead starts from the order length previously written
	public static int orderNo = 0;
	/// <summary>
	/// Shared by every controller, so picks made through one controller feed PrepareOrder's queue
	/// on another; Start resets only the orderNo index, not the list.
	/// </summary>
	public static List<int> orderList = new List<int>();
	int myNumber;
	public static void SetInstance(OrderController orderController)
	{
		Debug.Log("set order instance");
		instance = orderController;
	}
	void Start()
	{
		orderActive = 0;
		orderNo = 0;
	}
	public void PrepareOrder()
	{
		Debug.Log("order");
		// At zero the customer leaves instead of a new item appearing.
		if(Customer.Instance.itemCounter > 0)
        {
			//activate the button
			GamePlay.Instance.addButton.GetComponent<Button>().enabled = true;

			orderPrice = Random.Range(GamePlay.Instance.itemPriceLow, GamePlay.Instance.itemPriceHigh);

			if (GameManager.Instance.currentCategory == 1)
			{
				// Random.Range with ints excludes the top, so picks run from 0 to 19. When the
				// last item is repeated, 19 becomes 18 and 0 becomes 1, so that case yields 1 to
				// 18.
				if (lastOrderNumber == orderActive)
				{
					orderActive = Random.Range(0, 20);
					if (orderActive >= 19)
					{
						orderActive--;
					}
					else if (orderActive <= 0)
					{
						orderActive++;
					}
				}
				else
				{
					orderActive = Random.Range(0, 20);

				}
			}
			else
			{
				// Reads the queue filled by PrepareItems; orderNo must stay below orderList.Count
				// or this indexing throws.
				orderActive = orderList[orderNo];
				orderNo++;
			}


			transform.GetChild(orderActive).gameObject.SetActive(true);
			SoundManager.Instance.Play_OneShot(SoundManager.Instance.conveyorBelt);
			transform.GetChild(orderActive).gameObject.GetComponent<TransitionMove>().playForward();
			transform.GetChild(orderActive).GetChild(0).GetChild(0).GetComponent<Text>().text = "$" + orderPrice;
			if(GamePlay.Instance.barcodeReader.activeSelf)
            {
				GamePlay.Instance.barcodeReader.GetComponent<TransitionScale>().enabled=true;
				if (GamePlay.Instance.tutorial == 1)
				{
					GamePlay.Instance.tutBarcode.SetActive(true);
				}
			}
			else
            {
				for (int i = 0; i < calculatorButtons.Length; i++)
				{
					calculatorButtons[i].GetComponent<TransitionScale>().enabled = true;
				}
				StartCoroutine("TutNumbers");
			}

			GamePlay.Instance.calculator.GetComponent<Calculator>().SetItemCostInPOS(orderPrice);

		}
		else
        {
			//transition of customer
			Customer.Instance.OrderComplete();

		}
	}

	IEnumerator TutNumbers()
    {
		yield return new WaitForSeconds(1.25f);
		if(GamePlay.Instance.tutorial == 1)
        {
			GamePlay.Instance.tutNumbers.SetActive(true);
		}
		StopCoroutine("TutNumbers");
    }
	public void OrderAtFinalPosition()
	{
		SoundManager.Instance.oneshot.Stop();
		// Keeps the calculator from being shown again on every arrival; OrderDragable clears the
		// flag when the receipt reaches the wallet.
		if (!isCalculatorIn)
		{
			isCalculatorIn = true;
			GamePlay.Instance.calculator.SetActive(true);

		}

	}

	//Using index numbers of the accessories, to set the script to TransitionScale active from customer
	public void OrderDragableActive()
	{
		transform.GetChild(orderActive).GetComponent<OrderDragable>().enabled = true;
		transform.GetChild(orderActive).GetComponent<TransitionScale>().enabled = true;
		// lastOrderNumber keeps this order's item, which PrepareOrder compares against on the next
		// order.
		lastOrderNumber = orderActive;
	}

	public void PrepareItems(int n)
    {
		for (int i = 0; i < n; i++)
		{
			// Redraws until the value is not already in randomList. Earlier picks stay there until
			// ResetItems, so the loop only ends while those picks plus n total at most 20.
			myNumber = Random.Range(0, 20);

			Debug.Log("PrepareItems");
			while (randomList.Contains(myNumber))
			{
				myNumber = Random.Range(0, 20);
			}
			randomList.Add(myNumber);
			orderList.Add(myNumber);
		}
		Debug.Log("Prepared");
		for (int i = 0; i < n; i++)
        {
			// The i-th pick takes slot positions[i], so positions needs at least n entries.
			transform.GetChild(randomList[i]).transform.position = new Vector3(positions[i].position.x, positions[i].position.y, positions[i].position.z);
			items[randomList[i]].GetComponent<Button>().enabled = true;
			items[randomList[i]].GetComponent<Button>().interactable = true;
			if(Shopping.Instance.tutorial == 1)
			{
				items[randomList[i]].GetComponent<SpawnMove>().Tutorial();
			}
			
		}

   
    }

	public void ResetItems()
    {
		for (int i = 0; i < randomList.Count; i++)
        {
			// An x of -200 moves the child off screen instead of disabling it.
			transform.GetChild(randomList[i]).transform.position = new Vector3(-200, 0, 0);
			items[randomList[i]].GetComponent<SpawnMove>().Reset();
		}
		randomList.Clear();
	}

	public void ClearList()
    {
		orderList.Clear();

    }

	public void CheckItem(int index)
	{
		transform.GetChild(index).transform.GetChild(0).gameObject.SetActive(true);
	}

	public void ResetAll()
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].GetComponent<Button>().interactable = true;
			// Hides the check mark that CheckItem turns on; items and the first children must line
			// up by index.
			transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
		}

	}


}
