/*
 * Gives a last choice before the level-failed screen. Closing pops the popup and pushes the
 * level-failed screen, while the candy and ice cream buttons continue the level. Each power-up
 * button checks previousState to choose between the GamePlay and Shopping singletons and needs at
 * least one of that power-up. It then restarts that scene's timer, applies the power-up and pops;
 * with none left, it pushes the insufficient-power-ups popup.
 */
using UnityEngine;

public class SaveMe : BaseMenu
{
    // Use this for initialization
    void Start()
    {

    }

    public void CloseButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        GameManager.Instance.lightbulb.SetActive(true);
        MenuManager.Instance.PopMenu(); // Remove save me popup
        // Declining leads straight to the failed screen.
        MenuManager.Instance.PushMenu(GameManager.GameState.LevelFailed);
    }

    public void CandyButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);

        // The level under this popup decides: GamePlay, else the shopping scene.
        if (GameManager.Instance.previousState == GameManager.GameState.GamePlay)
        {
            // With 0 candies this popup is not popped, and the insufficient-power-ups popup is
            // pushed.
            if (GameManager.Instance.candies >= 1)
            {
                GamePlay.Instance.StartTimerAgain();
                GamePlay.Instance.Candy();
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientPowerupsPopup);

            }
        }
        else
        {
            // Any previous state other than GamePlay is treated as the shopping scene.
            if (GameManager.Instance.candies >= 1)
            {
                Shopping.Instance.StartTimerAgain();
                Shopping.Instance.Candy();
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientPowerupsPopup);

            }
        }
    }

    public void IceCreamButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Same scene choice and count check as the candy button, using the ice cream count.
        if (GameManager.Instance.previousState == GameManager.GameState.GamePlay)
        {
            if (GameManager.Instance.icecreams >= 1)
            {
                GamePlay.Instance.StartTimerAgain();
                GamePlay.Instance.Icecream();
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientPowerupsPopup);
            }
        }
        else
        {
            if (GameManager.Instance.icecreams >= 1)
            {
                Shopping.Instance.StartTimerAgain();
                Shopping.Instance.Icecream();
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientPowerupsPopup);

            }
        }
    }
}
