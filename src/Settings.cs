/*
 * Runs the in-game settings popup. On open it mutes the loop and one-shot sources, lowers
 * background music to 0.1 and hides the lightbulb. Closing restores 0.5, 0.4 and 0.5, time speed 1
 * and the lightbulb, stops the one-shot source and pops. The toggles swap their icons and then
 * flip the sound or music state, and rate us opens the store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : BaseMenu
{
    public GameObject musicOn, musicOff, soundOn, soundOff;
    string rateUsURL = "market://details?id=com.brilalio.newyear.sale.cashier.fashion";

    // Use this for initialization
    void Start()
    {
        SoundManager.Instance.loop.volume = 0;
        SoundManager.Instance.BGM.volume = 0.1f;
        SoundManager.Instance.oneshot.volume = 0;
        GameManager.Instance.lightbulb.SetActive(false);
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

    public void CloseButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Time.timeScale = 1;
        SoundManager.Instance.loop.volume = 0.5f;
        SoundManager.Instance.BGM.volume = 0.4f;
        SoundManager.Instance.oneshot.volume = 0.5f;
        SoundManager.Instance.oneshot.Stop();
        MenuManager.Instance.PopMenu(); // Remove settings popup
    }

    public void RateUsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Application.OpenURL(rateUsURL);
    }
}
