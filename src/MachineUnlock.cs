/*
 * Offers a checkout machine for coins. On start it shows the barcode reader offer from level 40
 * up, the card reader offer from level 20 up, and neither below 20. The buy handler works from
 * whichever offer object is active: it charges 2000 coins for the card reader or 6000 for the
 * barcode reader, sets that owned field to 1, pops this popup and pushes the success popup. If the
 * item is already owned, the success popup opens without a charge; if coins are short, the
 * insufficient-coins popup opens.
 */
using UnityEngine;

public class MachineUnlock : BaseMenu
{
    public GameObject rewarded;
    public GameObject cardReader;
    public GameObject barcodeReader;
    // Use this for initialization
    void Start()
    {
        GameManager.Instance.lightbulb.SetActive(false);
        // The offer choice below depends on GameManager.level; currentLevel is only logged.
        Debug.Log(GameManager.Instance.currentLevel);
        // Thresholds are tested from the highest down, so level 45 gets only the barcode reader
        // and level 25 only the card reader.
        if (GameManager.Instance.level >= 40)
        {
            barcodeReader.SetActive(true);
        }
        else if (GameManager.Instance.level >= 20)
        {
            cardReader.SetActive(true);
        }
    }

    public void BuyNowButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // The card reader branch is tested first; if neither offer object is active, the button
        // only plays its click.
        if (cardReader.activeSelf == true)
        {
            // Both conditions must hold: 2500 coins with the card reader not yet owned leave 500
            // and mark it owned.
            if (GameManager.Instance.coins >= 2000 && GameManager.Instance.cardReader == 0)
            {
                GameManager.Instance.coins -= 2000;
                GameManager.Instance.cardReader = 1;
                GameManager.Instance.lightbulb.SetActive(true);
                // This popup is popped before the success popup is pushed, so the success popup
                // takes its place.
                MenuManager.Instance.PopMenu(); // Remove current unlock popup

                MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);

                // The machine view is refreshed on the checkout screen, category 1.
                if (GameManager.Instance.currentCategory == 1)
                {
                    GamePlay.Instance.UpdateMachineStatus();
                }


            }
            else if (GameManager.Instance.cardReader == 1)
            {
                // Already owned: no coins are taken, and this popup is not popped.
                MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
            }
        }
        else if (barcodeReader.activeSelf == true)
        {
            // Same flow as the card reader at 6000 coins; holding exactly 6000 is enough and
            // leaves 0.
            if (GameManager.Instance.coins >= 6000 && GameManager.Instance.barcodeReader == 0)
            {
                GameManager.Instance.coins -= 6000;
                GameManager.Instance.barcodeReader = 1;
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu(); // Remove current unlock popup

                MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
                if (GameManager.Instance.currentCategory == 1)
                {
                    GamePlay.Instance.UpdateMachineStatus();
                }


            }
            else if (GameManager.Instance.barcodeReader == 1)
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
            }


        }
    }

    public void BuyLaterButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Turned back on because Start hid it.
        GameManager.Instance.lightbulb.SetActive(true);
        MenuManager.Instance.PopMenu(); // Remove current unlock
    }

    public void BuyCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    private void AdsDelayCallback()
    {
    }

    public void FreeCoinButtonCallBack()
    {
        rewarded.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);

    }
}
