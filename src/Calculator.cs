using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The till on the counter: the amount typed, or scanned, must equal the item's cost before the
/// item can be bagged.
/// </summary>
public class Calculator : MonoBehaviour
{
	public Text display;
	int itemCost;
	string amount = "";

	public void SetItemCostInPOS(int cost)
	{
		itemCost = cost;
		ShowAmount("");
	}

	public void NumberButtonCallBack(int number)
	{
		SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
		ShowAmount(amount + number);
	}

	public void Scan()
	{
		ShowAmount(itemCost.ToString());
	}

	void ShowAmount(string value)
	{
		amount = value;
		display.text = amount;
	}

	public void AddButtonCallBack()
	{
		Button addButton = GamePlay.Instance.addButton.GetComponent<Button>();
		if (!addButton.enabled)
		{
			return;
		}
		if (amount == itemCost.ToString())
		{
			SoundManager.Instance.Play_OneShot(SoundManager.Instance.bell);
			// The customer's bill so far; the receipt clears it.
			int bill;
			int.TryParse(GamePlay.Instance.moneyOnMachine.text, out bill);
			GamePlay.Instance.moneyOnMachine.text = (bill + itemCost).ToString();
			GamePlay.Instance.total += itemCost;
			addButton.enabled = false;
			OrderController.instance.OrderDragableActive();
			if (GamePlay.Instance.tutorial == 1)
			{
				GamePlay.Instance.tutItem.SetActive(true);
			}
		}
		else
		{
			ShowAmount("");
		}
	}
}
