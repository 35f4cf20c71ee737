/*
 * "Yes" ends the application after the click sound; "no" pops the popup.
 */
using UnityEngine;

public class Quit : BaseMenu
{
    // Use this for initialization
    void Start()
    {
        if (GameManager.Instance.removeAds == 0)
        {
        }
    }

    public void YesBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Application.Quit is ignored in the Unity editor and only closes a built player.
        Application.Quit();
    }

    public void NoBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu(); // Remove quit popup
    }
}
