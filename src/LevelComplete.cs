/*
 * Results screen shown when a level ends: it grades the run into one to three stars, credits the
 * coins earned, records the stars, may unlock the next level, then saves. It plays delayed shimmer
 * sounds and may show an interstitial ad once; the replay, home and next-level buttons each clear
 * the order list and pop two menus before pushing the next screen.
 */
using UnityEngine;
using System.Collections;

public class LevelComplete : BaseMenu
{
    public GameObject rewardedPopup;
    public GameObject[] goldStars;
    public GameObject[] greyStars;
    public GameObject shimmer;
    public GameObject shimmer2;
    public UnityEngine.UI.Text coinsEarned;
    int stars;
    void Start()
    {
        GameManager.Instance.lightbulb.SetActive(false);
        SoundManager.Instance.BGM.volume = 0.15f;
        stars = 1;
        // Thresholds on timeTaken: 60 or more gives 3 stars, 30 to 59 gives 2, below 30 gives 1;
        // for example 45 gives 2.
        if(GamePlay.Instance.timeTaken >= 60)
        {
            stars = 3;
        }
        else if(GamePlay.Instance.timeTaken >= 30)
        {
            stars = 2;
        }

        // goldStars needs at least as many entries as the star count, so up to three.
        for(int i = 0; i < stars; i++)
        {
            goldStars[i].SetActive(true);
        }
        for(int i = 0; i < greyStars.Length; i++)
        {
            greyStars[i].SetActive(true);
        }

        coinsEarned.text = GamePlay.Instance.total.ToString();
        GameManager.Instance.coins = GameManager.Instance.coins + GamePlay.Instance.total;
        // Stars are stored for this GamePlay level before CalculateStars runs, so the recomputed
        // total includes this run.
        GameStats.levelStars[GamePlay.Instance.level] = stars;
        GameManager.Instance.CalculateStars();

        // Unlocks a level only when the level just played is the highest unlocked one: with 5
        // unlocked and currentLevel 4, 4+1 >= 5 so the count becomes 6. Category 1 uses level, any
        // other category levelTwo.
        if(GameManager.Instance.currentLevel + 1 >= (GameManager.Instance.currentCategory == 1 ? GameManager.Instance.level : GameManager.Instance.levelTwo)){
            if (GameManager.Instance.currentCategory == 1){
                GameManager.Instance.level++;
            }
            else{
                GameManager.Instance.levelTwo++;
            }
        }

        GameManager.Instance.SetStats();

        StartCoroutine("Shimmer");

		// Clearing isFirstGameOver limits the interstitial to one completion until the flag is set
		// true again; a nonzero removeAds skips it.
		if (GameManager.Instance.removeAds == 0 && GameManager.Instance.isFirstGameOver == true) {
			GameManager.Instance.isFirstGameOver = false;
			Invoke ("AdsDelayCallback", 0.15f);
		}

        CustomAnalytics.logLevelCompleted("Level", GameManager.Instance.currentLevel + "");
    }

    IEnumerator Shimmer()
    {
        // The shimmer and its sound wait 3.5 s, then the good-job sound follows 1.75 s later.
        yield return new WaitForSeconds(3.5f);
        this.shimmer.SetActive(true);
        this.shimmer2.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.shimmer);
        yield return new WaitForSeconds(1.75f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.goodjob);
        StopCoroutine("Shimmer");
    }

    void AdsDelayCallback()
    {
        AdmobMediationManager.Instance.showInterstitialAd(false);
    }

    public void Ding()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.bell);
    }

    public void ReplayButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();

        GameManager.Instance.lightbulb.SetActive(true);

        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Two pops remove this screen and the menu beneath it before the category screen and
        // TargetScreen are pushed; a category other than 1 or 2 gets only TargetScreen.
        MenuManager.Instance.PopMenu();
        MenuManager.Instance.PopMenu();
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

    public void FreeCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        this.rewardedPopup.SetActive(true);
    }

    public void HomeButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();

        GameManager.Instance.lightbulb.SetActive(true);

        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu();
        MenuManager.Instance.PopMenu();
        SoundManager.Instance.Play_BGM(SoundManager.Instance.mainMenuBGM);
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }

    public void NextLevelButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();

        GameManager.Instance.lightbulb.SetActive(true);

        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu();
        MenuManager.Instance.PopMenu();
        // currentLevel advances here, after Start has already run the unlock check for the
        // finished level.
        GameManager.Instance.currentLevel = GameManager.Instance.currentLevel + 1;
        MenuManager.Instance.PushMenu(GameManager.GameState.LevelSelection);
    }
}
