/*
 * Popup whose close button plays a click and pops itself off the menu stack, and whose free-coins
 * button reveals the rewarded popup object.
 */
using UnityEngine;

public class InsufficientBags : BaseMenu
{
    public GameObject rewardedPopup;

    public void CloseButtonCallBack()
	{
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu ();
	}

    void AdsDelayCallback()
    {
    }

    public void FreeCoinsButtonCallBack()
    {
        this.rewardedPopup.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
    }
}
