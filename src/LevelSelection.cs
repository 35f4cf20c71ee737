/*
 * Unlocks the level buttons for the current category, up to the count stored in GameManager. It
 * also turns on one scroll transition chosen by that count. Picking a level stores its absolute
 * number, pushes the category's menu and then TargetScreen, and shows an interstitial ad 0.15 s
 * later.
 */
using UnityEngine;

public class LevelSelection : BaseMenu
{
    public GameObject[] levelButtons;
    public int levelNumber;
    public int category;
    public GameObject scroll;

    void Start()
    {
        category = GameManager.Instance.currentCategory;
        switch(category)
        {
            case 1:
                levelNumber = GameManager.Instance.level;
            break;
            case 2:
                // Category 2 levels are stored from 61 upward, so subtracting 60 gives the count
                // within this category; levelTwo 65 unlocks 5 buttons.
                levelNumber = (GameManager.Instance.levelTwo - 60);
            break;
        }
        Debug.Log(levelNumber);
        // levelNumber must not exceed levelButtons.Length; for any other category it keeps its
        // Inspector value.
        for (int i = 0; i < levelNumber; i++)
        {
            levelButtons[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
            levelButtons[i].GetComponent<ItemPlaceHolder>().lockedScreen.SetActive(false);
            levelButtons[i].GetComponent<ItemPlaceHolder>().lockImage.SetActive(false);
        }
        // Chooses a TransitionMove by bands of ten: 15 enables index 0 and 25 enables index 1,
        // while 10 or less enables none.
        if(levelNumber > 10 && levelNumber <= 20)
            scroll.GetComponents<TransitionMove>()[0].enabled = true;
		else if (levelNumber > 20 && levelNumber <= 30)
			scroll.GetComponents<TransitionMove>()[1].enabled = true;
		else if (levelNumber > 30 && levelNumber <= 40)
			scroll.GetComponents<TransitionMove>()[2].enabled = true;
		else if (levelNumber > 40 && levelNumber <= 50)
			scroll.GetComponents<TransitionMove>()[3].enabled = true;
		else if (levelNumber > 50 && levelNumber <= 60)
			scroll.GetComponents<TransitionMove>()[4].enabled = true;
    }

    public void BackButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }

	private void AdsDelayCallback()
	{
		AdmobMediationManager.Instance.showInterstitialAd (false);
	}

    public void SelectLevelButtonCallBack(int level)
    {
		// Invoke finds the method by name, so renaming AdsDelayCallback breaks this call.
		Invoke ("AdsDelayCallback", 0.15f);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);

        switch(category)
        {
            case 1:
                GameManager.Instance.currentLevel = level;
                MenuManager.Instance.PushMenu(GameManager.GameState.GamePlay);
            break;
            case 2:
                GameManager.Instance.currentLevel = level + 60;
                MenuManager.Instance.PushMenu(GameManager.GameState.Shopping);
                break;
        }
        MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
    }
}
