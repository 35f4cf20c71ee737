/*
 * Runs the pause popup. On start it logs a Firebase event named with the current level, hides the
 * lightbulb, mutes the loop and one-shot audio sources and lowers background music to 0.1. Resume,
 * replay and home restore the volumes to 0.5, 0.4 and 0.5 and set time speed to 1 before popping.
 * Replay and home also clear the order list and stop the loop and one-shot sources. Replay then
 * rebuilds the category's scene under the target screen, while home starts the main menu music and
 * pushes the main menu.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.UI;

public class Pause : BaseMenu
{
    public GameObject rewardedPopup;
    string rateUsURL = "market://details?id=com.brilalio.newyear.sale.cashier.fashion";

    // Use this for initialization
    void Start()
    {
        // The level is part of the event name, so level 7 logs "LevelPaused_7".
        FirebaseAnalytics.LogEvent("LevelPaused_" + GameManager.Instance.currentLevel);
        GameManager.Instance.lightbulb.SetActive(false);
        SoundManager.Instance.loop.volume = 0;
        SoundManager.Instance.BGM.volume = 0.1f;
        SoundManager.Instance.oneshot.volume = 0;
    }

    private void AdsDelayCallbackReward()
    {

    }

    public void FreeCoinsButtonCallBack()
    {
        print("Clicked Me");
        // Opens the rewarded popup without popping the pause popup, so the lowered volumes stay in
        // place.
        rewardedPopup.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
    }

    public void ResumeButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Time.timeScale = 1;
        SoundManager.Instance.loop.volume = 0.5f;
        SoundManager.Instance.BGM.volume = 0.4f;
        SoundManager.Instance.oneshot.volume = 0.5f;
        MenuManager.Instance.PopMenu(); // Remove pause popup
    }

    public void ReplayButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();
        SoundManager.Instance.loop.volume = 0.5f;
        SoundManager.Instance.BGM.volume = 0.4f;
        SoundManager.Instance.oneshot.volume = 0.5f;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Time.timeScale = 1;
        // Stops both sources so their sound does not carry over into the rebuilt level.
        SoundManager.Instance.loop.Stop();
        SoundManager.Instance.oneshot.Stop();
        MenuManager.Instance.PopMenu(); // Remove pause popup

        // Category 1 rebuilds checkout and 2 shopping; any other value pushes only the target
        // screen.
        switch (GameManager.Instance.currentCategory)
        {
            case 1:
                MenuManager.Instance.PushMenu(GameManager.GameState.GamePlay);
                break;
            case 2:
                MenuManager.Instance.PushMenu(GameManager.GameState.Shopping);
                break;
        }
        MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
    }
    
    public void RateUsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Application.OpenURL(rateUsURL);
    }

    public void HomeButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();
        SoundManager.Instance.loop.volume = 0.5f;
        SoundManager.Instance.BGM.volume = 0.4f;
        SoundManager.Instance.oneshot.volume = 0.5f;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Time.timeScale = 1;
        SoundManager.Instance.loop.Stop();
        SoundManager.Instance.oneshot.Stop();
        MenuManager.Instance.PopMenu(); // Remove pause popup
        // Main menu music starts after the popup is popped and before the main menu is pushed.
        SoundManager.Instance.Play_BGM(SoundManager.Instance.mainMenuBGM);
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }
}
