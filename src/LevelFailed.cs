/*
 * Runs the screen shown after a lost level. On start it hides the lightbulb, stops the background
 * music, plays a delayed trumpet and logs the failure with the level number. Every button clears
 * the shared order list and pops this screen first. It then rebuilds the level's scene with the
 * target screen on top, moves to the next level, or returns to the main menu with its music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.UI;

public class LevelFailed : BaseMenu
{
    public GameObject rewardedPopup;
    // Use this for initialization
    public void Start()
    {
        GameManager.Instance.lightbulb.SetActive(false);
        SoundManager.Instance.BGM.Stop();
        // The coroutine is started by name, so the StopCoroutine call inside it can refer to the
        // same name.
        StartCoroutine("PlayTrumpetSound");
        // The first-game-over flag is cleared only while removeAds is 0; with any other value it
        // keeps its state.
        if (GameManager.Instance.removeAds == 0)
        {
            if (GameManager.Instance.isFirstGameOver == true)
            {
                GameManager.Instance.isFirstGameOver = false;
            }
        }
        // Concatenating an empty string turns the level number into the text parameter, so level
        // 12 is logged as "12".
        CustomAnalytics.logLevelFailed("Level", GameManager.Instance.currentLevel + string.Empty);
    }

    public void ReplayButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu(); // Remove current failed screen

        // Category 1 rebuilds the checkout scene and 2 the shopping scene; any other value pushes
        // no scene, and only the target screen appears.
        switch (GameManager.Instance.currentCategory)
        {
            case 1:
                MenuManager.Instance.PushMenu(GameManager.GameState.GamePlay);
                break;
            case 2:
                MenuManager.Instance.PushMenu(GameManager.GameState.Shopping);
                break;
        }
        // Pushed last, so the target screen sits above the scene that was just rebuilt.
        MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
    }
    IEnumerator PlayTrumpetSound()
    {
        // WaitForSeconds counts scaled time, so the trumpet plays 0.05 s after start only while
        // Time.timeScale is above 0.
        yield return new WaitForSeconds(0.05f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.trumpet);
        StopCoroutine("PlayTrumpetSound");
    }

    private void AdsDelayCallback()
    {
    }

    public void FreeCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        rewardedPopup.SetActive(true);
    }

    public void HomeButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu(); // Remove current failed screen
        // Main menu music has to be started here because Start stopped the background music when
        // this screen opened.
        SoundManager.Instance.Play_BGM(SoundManager.Instance.mainMenuBGM);
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }


    public void NextLevelButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu(); // Remove current failed screen
        // Advances the current level before the category's scene is pushed, so that scene sees the
        // new value; nothing is unlocked without a win, and a category's last level is played again.
        if (GameManager.Instance.currentLevel % 60 < 59)
        {
            // Example: level 30 gives 30 % 60 = 30, which is below 59, so it becomes 31; level 59
            // or 119 gives 59 and stays unchanged.
            GameManager.Instance.currentLevel++;
        }
        // Unlike the replay button, any category other than 1 lands on the shopping scene here.
        MenuManager.Instance.PushMenu(GameManager.Instance.currentCategory == 1 ? GameManager.GameState.GamePlay : GameManager.GameState.Shopping);
        MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
    }
}
