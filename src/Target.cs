/*
 * Pre-level screen showing the level number, customer count, coins and power-up stock, with play,
 * home, store and quick-purchase buttons. Starting a level charges one bag per customer up front.
 * It hands control to GamePlay when opened from checkout play and to Shopping otherwise. The bag
 * button is highlighted whenever stock is below the level's customer count, both on opening and
 * after each bag purchase. On levels 20 and 40 it opens the machine unlock popup if the matching
 * machine is not yet owned.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using ConsoliData;

public class Target : BaseMenu {
    public GameObject rewardedPopup;
    public Text bagCount, candyCount, icecreamCount, level, customers, totalCoins;
    public GameObject bags, candy, icecream, highlighter;
    


    // Use this for initialization
    void Start () {
        UpdateUI();
        // Exact equality, so the popup only appears on those two level indices.
        if (GameManager.Instance.currentLevel == 20 && GameManager.Instance.cardReader == 0)
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.MachineUnlockPopup);
        }
        else if (GameManager.Instance.currentLevel == 40 && GameManager.Instance.barcodeReader == 0)
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.MachineUnlockPopup);
        }
    }

    public void UpdateUI()
    {
        bagCount.text = GameManager.Instance.bags.ToString();
        candyCount.text = GameManager.Instance.candies.ToString();
        icecreamCount.text = GameManager.Instance.icecreams.ToString();
        // currentLevel counts from 0, so index 0 is shown as "Level : 1".
        level.text = "Level : " + (GameManager.Instance.currentLevel+1).ToString();
        customers.text = "Customers : " + GameStats.customerCount[GameManager.Instance.currentLevel];
        totalCoins.text = GameManager.Instance.coins.ToString();
     
        // Highlights when bags cannot cover one per customer, for example 3 bags against 5
        // customers.
        if (GameManager.Instance.bags < GameStats.customerCount[GameManager.Instance.currentLevel])
        {
            bags.GetComponent<TransitionScale>().enabled = true;
            highlighter.SetActive(true);
        }
       
        else
        {
            bags.GetComponent<TransitionScale>().enabled = false;
            highlighter.SetActive(false);
        }
    }
   
    

    public void PlayButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // previousState tells which mode is waiting under this screen.
        if(GameManager.Instance.previousState == GameManager.GameState.GamePlay)
        {
            if(GameManager.Instance.bags >= GamePlay.Instance.noOfCustomers)
            {
                MenuManager.Instance.PopMenu();
                // All bags are taken at once: 7 bags and 5 customers leave 2.
                GameManager.Instance.bags -= GamePlay.Instance.noOfCustomers;
                // Restores normal time, which the pause and settings buttons set to 0.
                Time.timeScale = 1;
                GamePlay.Instance.UpdateHUD();
                GamePlay.Instance.Play();
            }
            else
            {
                // Without enough bags nothing is spent and the level does not start.
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientBagsPopup);
            }
        }
        else
        {
            // Any previous state other than GamePlay is treated as shopping mode.
            if (GameManager.Instance.bags >= Shopping.Instance.noOfCustomers)
            {
                MenuManager.Instance.PopMenu();
                GameManager.Instance.bags -= Shopping.Instance.noOfCustomers;
                Time.timeScale = 1;
                Shopping.Instance.UpdateHUD();
                Shopping.Instance.Play();
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientBagsPopup);
            }
        }

    }

    public void HomeButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Time.timeScale = 1;
        // Pops this screen first, so the main menu pushed below becomes the top screen.
        MenuManager.Instance.PopMenu();

        SoundManager.Instance.Play_BGM(SoundManager.Instance.mainMenuBGM);
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }

    public void StoreButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);

        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    
    void AdsDelayCallback()
    {
       
        rewardedPopup.SetActive(true);

    }

    public void FreeCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Invoke("AdsDelayCallback", 0.15f);
    }

    public void BuyPowerUpButtonCallBack(int powerUp)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        switch (powerUp)
        {
            //bags
            case 0:
                if (GameManager.Instance.coins >= 2)
                {
                    GameManager.Instance.coins -= 2;
                    GameManager.Instance.bags += 1;
                    // Same highlight rule as UpdateUI, applied right after a bag is bought.
                    if (GameManager.Instance.bags < GameStats.customerCount[GameManager.Instance.currentLevel])
                    {
                        bags.GetComponent<TransitionScale>().enabled = true;
                        highlighter.SetActive(true);
                    }

                    else
                    {
                        bags.GetComponent<TransitionScale>().enabled = false;
                        highlighter.SetActive(false);
                    }
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
                }
                break;

            //candies
            case 1:
                if (GameManager.Instance.coins >= 100)
                {
                    GameManager.Instance.coins -= 100;
                    // Candy and ice cream purchases change only counts, which UpdateUI redraws at
                    // the end.
                    GameManager.Instance.candies += 1;
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
                }
                break;

            //icecreamss
            case 2:
                if (GameManager.Instance.coins >= 200)
                {
                    GameManager.Instance.coins -= 200;
                    GameManager.Instance.icecreams += 1;
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
                }
                break;



        }
        // Saved and the HUD refreshed even when the purchase failed, which pushed a popup over this
        // screen, so the level is told by which screen is open.
        GameManager.Instance.SetStats();
        if (GamePlay.Instance != null)
        {
            GamePlay.Instance.UpdateHUD();
        }
        else
        {
            Shopping.Instance.UpdateHUD();
        }
        UpdateUI();

    }

}
