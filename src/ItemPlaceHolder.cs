using UnityEngine;

/// <summary>
/// A level button's lock overlays.
/// </summary>
public class ItemPlaceHolder : MonoBehaviour
{
	public GameObject lockedScreen, lockImage;
}
