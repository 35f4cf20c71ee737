/*
 * Store popup for buying candy and ice-cream power-ups with coins held on GameManager, or earning
 * a reward by watching a rewarded video. Each purchase attempt saves stats, then refreshes the
 * gameplay HUD, or the shopping HUD when no gameplay instance exists, and finally this popup's own
 * counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsufficientPowerups : BaseMenu, RewardedVideoListenrer
{
    public Text uiCandyCountText;
    public Text uiIcecreamCountText;

    void Start()
    {
        UpdateStore();
    }

    public void CloseButtonCallBack()
	{
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu ();
	}

    void AdsDelayCallback()
    {
        AdmobMediationManager.Instance.showRewardedAd(this);
    }

    public void RewardedVideoComplete()
    {
        // Called back by the ad manager because this popup passed itself as listener; GameManager
        // applies the actual reward.
        FindObjectOfType<GameManager>().Reward();
    }

	public void FreeCoinsButtonCallBack()
	{
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // The ad request runs 0.15 s later through Invoke, which finds AdsDelayCallback by name,
        // so renaming that method breaks it.
        Invoke("AdsDelayCallback", 0.15f);
	}

    public void UpdateStore()
    {
        this.uiCandyCountText.text = GameManager.Instance.candies.ToString();
        this.uiIcecreamCountText.text = GameManager.Instance.icecreams.ToString();
    }

    public void BuyPowerUpButtonCallBack(int powerUp) // 1 == Candy, 2 == Icecream
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Candy costs 100 coins and ice-cream 200; with 150 coins an ice-cream purchase pushes the
        // insufficient-coins popup and changes nothing. Other codes buy nothing but still reach
        // the saves and refresh below.
        switch (powerUp)
        {
            case 1:
                if (GameManager.Instance.coins >= 100)
                {
                    GameManager.Instance.coins -= 100;
                    GameManager.Instance.candies += 1;
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup); 
                }
                break;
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
        GameManager.Instance.SetStats();
        if (GamePlay.Instance != null)
        {
            GamePlay.Instance.UpdateHUD();
        }
        else
        {
            Shopping.Instance.UpdateHUD();
        }
        UpdateStore();
    }
}
