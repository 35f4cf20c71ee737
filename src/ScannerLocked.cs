/*
 * Sets time speed to 0 while open; closing restores 1, refreshes the gameplay machine status and
 * pops the popup.
 */
using UnityEngine;

public class ScannerLocked : BaseMenu
{

    void Start()
    {
        Time.timeScale = 0;
        GameManager.Instance.lightbulb.SetActive(false);
    }
    public void CloseClicked()
    {
        Time.timeScale = 1;
        GamePlay.Instance.UpdateMachineStatus();
        GameManager.Instance.lightbulb.SetActive(true);
        MenuManager.Instance.PopMenu();
    }

    public void OpenStore()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }
}
