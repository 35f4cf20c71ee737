using UnityEngine;

/// <summary>
/// A shopping customer pushing a cart with a place for each item.
/// </summary>
public class CustomerShopping : MonoBehaviour
{
	public Transform[] cartPositions;

	public void SetItemPosition(GameObject item, int index)
	{
		item.transform.position = cartPositions[index].position;
	}
}
