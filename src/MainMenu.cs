/*
 * Runs the home screen. On start it either shows the consent popup or, if consent is already
 * stored, starts both ad managers; it then sets time speed to 1, refreshes the coin label every
 * two seconds and rotates the more-games image. Buttons push the quit, store, rate-us and scenario
 * selection menus, toggle sound and music, and open an external page. A PlayerPrefs flag under
 * "GDRPEnable" is shared by Start, the accept handler and the settings "yes" handler. The last of
 * these writes 0 and initializes both ad managers with false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : BaseMenu
{
    public GameObject SettingsPopup, GDPRPopup;
    public GameObject GDPRPopupGotIt;
    public GameObject AccetptButton, AfterAccetpt, OkButton, AfterOk;
    public GameObject musicOn, musicOff, soundOn, soundOff;
    public Text coinsText;
    public Image[] moreGamesImages;
    public Image moreGames;
    string rateUsURL = "market://details?id=com.brilalio.newyear.sale.cashier.fashion";
    string moreGamesURL = "https://play.google.com/store/apps/developer?id=Example%20Developer&hl=en";
    /// <summary>
    /// Parity counter for OnWithdrawButtonClicked: an even value opens the settings popup, an odd
    /// value reopens the consent popup.
    /// </summary>
    int count;

    void Start()
    {
        // GetInt returns 0 when the key was never written, so a first launch shows the consent
        // popup.
        int x = UnityEngine.PlayerPrefs.GetInt("GDRPEnable");

        if (x == 0)
        {
            GDPRPopup.SetActive(true);
        }
        else
        {
            GDPRPopup.SetActive(false);
            // Ads start only on this branch; with x at 0 they wait for OnAcceptButtonClicked.
            ConsoliAds.Instance.initialize(true);
            AdmobMediationManager.Instance.initilaizeAds(true);
        }
        // Restores normal time speed, since menus such as the locked-scanner popup set it to 0.
        Time.timeScale = 1;
        // UpdateCoins runs at once and then every 2 seconds until PlayBtnCallBack cancels it.
        InvokeRepeating("UpdateCoins", 0.0f, 2.0f);
        StartCoroutine("SwapImages");
        
        CustomAnalytics.logDesignEvent("Home");
    }

    public void UpdateCoins()
    {
        coinsText.text = GameManager.Instance.coins.ToString();
    }

    public void QuitButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.QuitPopup);
    }

    public void StoreButtonCallBack()
    {
        // Both store buttons push the same state; only the upgrades value differs, false here and
        // true in UpgradesButtonCallBack.
        GameManager.Instance.upgrades = false;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    public void UpgradesButtonCallBack()
    {
        GameManager.Instance.upgrades = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    public void ToggleSoundButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Icons are chosen from the state before ToggleSound flips it, so they end up showing the
        // new state.
        if (SoundManager.Instance.sound == true)
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }
        else
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        SoundManager.Instance.ToggleSound();
    }

    public void ToggleMusicButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Same order as the sound toggle: icons first, then ToggleMusic.
        if (SoundManager.Instance.music == true)
        {
            musicOn.SetActive(false);
            musicOff.SetActive(true);
        }
        else
        {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
        }
        SoundManager.Instance.ToggleMusic();
    }

    public void RateUsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.RateUsPanel);
    }

    public void MoreGamesButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Application.OpenURL(moreGamesURL);
    }

    public void PlayBtnCallBack()
    {
        // Stops the coin refresh and the image rotation; StopAllCoroutines ends every coroutine
        // started on this component.
        CancelInvoke();
        StopAllCoroutines();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.ScenarioSelection);
    }

    IEnumerator SwapImages()
    {
        // The first swap comes after 6 seconds (3 here plus 3 in the loop), then one every 3
        // seconds.
        yield return new WaitForSeconds(3);
        while (true)
        {
            yield return new WaitForSeconds(3);
            // The integer Random.Range excludes its upper bound, so any index from 0 to Length - 1
            // can be picked, including the image already shown.
            moreGames.sprite = moreGamesImages[Random.Range(0, moreGamesImages.Length)].sprite;
        }
    }

    public void OnWithdrawButtonClicked()
    {
        // Example: the first click (count 0) opens settings and makes count 1; the next click
        // opens the consent popup and sets it back to 0.
        if (count % 2 == 0)
        {
            // Resets the consent panel so the accept and OK buttons show again and their
            // after-states are hidden.
            AccetptButton.SetActive(true);
            OkButton.SetActive(true);
            AfterAccetpt.SetActive(false);
            AfterOk.SetActive(false);
            SettingsPopup.SetActive(true);
            count++;
            
        }
        else
        {
            GDPRPopup.SetActive(true);
            count--;
        }
    }

    public void OnSettingsYesClicked()
    {
        SettingsPopup.SetActive(false);

        // Writing 0 makes the next Start show the consent popup again.
        UnityEngine.PlayerPrefs.SetInt("GDRPEnable", 0);

        ConsoliAds.Instance.initialize(false);

        AdmobMediationManager.Instance.initilaizeAds(false);
    }

    public void OnAcceptButtonClicked()
    {
        // Stores consent and starts both ad SDKs with it.
        UnityEngine.PlayerPrefs.SetInt("GDRPEnable", 1);
        // Swaps the accept button for its after-accept state.
        AccetptButton.SetActive(false);
        AfterAccetpt.SetActive(true);
        ConsoliAds.Instance.initialize(true);
        AdmobMediationManager.Instance.initilaizeAds(true);
        GDPRPopup.SetActive(false);
    }

    public void OnSettingsNoClicked()
    {
        SettingsPopup.SetActive(false);
    }
}
