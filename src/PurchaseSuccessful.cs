/*
 * Closes the purchase confirmation popup with a click sound.
 */
using UnityEngine;

public class PurchaseSuccessful : BaseMenu
{

    public void CloseButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu();
    }

}
