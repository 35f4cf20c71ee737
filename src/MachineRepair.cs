/*
 * Shows a popup that charges coins to repair a machine on one of three levels, with the price set
 * on start from the current level. Paying deducts the coins and sets the matching broken-machine
 * field to 1. It then calls SetStats, refreshes the gameplay HUD, restores time speed and pops the
 * popup. With too few coins, the insufficient-coins popup is pushed instead; the other buttons go
 * home, to the store or to the rewarded popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class MachineRepair : BaseMenu
{
    public GameObject rewardedPopup;
    /// <summary>
    /// Set in Start and read again in RepairNowButtonCallBack, whose own level checks choose the
    /// field to set.
    /// </summary>
    private int price;
    public Text coins;

    // Use this for initialization
    void Start()
    {
        GameManager.Instance.lightbulb.SetActive(false);

        // Levels 14, 34 and 50 cost 500, 1000 and 1500 coins; the repair handler matches the same
        // three levels, in the same order, to pick brokenMachine, brokenMachine2 or
        // brokenMachine3.
        if (GameManager.Instance.currentLevel == 14)
        {
            price = 500;
        }
        else if (GameManager.Instance.currentLevel == 34)
        {
            price = 1000;
        }
        else if (GameManager.Instance.currentLevel == 50)
        {
            price = 1500;
        }
        coins.text = price.ToString();
    }
    public void RepairNowButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // A player holding exactly the price can repair.
        if (GameManager.Instance.coins >= price)
        {
            GameManager.Instance.lightbulb.SetActive(true);
            // Example: 1200 coins on level 34 leave 200 after the 1000-coin repair.
            GameManager.Instance.coins -= price;
            if (GameManager.Instance.currentLevel == 14)
            {
                GameManager.Instance.brokenMachine = 1;
            }
            else if (GameManager.Instance.currentLevel == 34)
            {
                GameManager.Instance.brokenMachine2 = 1;
            }
            else if (GameManager.Instance.currentLevel == 50)
            {
                GameManager.Instance.brokenMachine3 = 1;
            }
            // Runs after both the coin and the field updates, so it sees both changes.
            GameManager.Instance.SetStats();

            GamePlay.Instance.UpdateHUD();
            Time.timeScale = 1;
            MenuManager.Instance.PopMenu();
        }
        else
        {
            // No coins are taken and no field changes on this branch.
            MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
        }
    }

    public void HomeButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        GameManager.Instance.lightbulb.SetActive(true);
        MenuManager.Instance.PopMenu(); // Remove repair popup
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }

    public void BuyCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    private void AdsDelayCallback()
    {
    }

    public void FreeCoinsButtonCallBack()
    {
        rewardedPopup.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
    }
}
