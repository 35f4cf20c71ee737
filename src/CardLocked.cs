/*
 * Pauses game time and hides the lightbulb while open; closing restores both and refreshes machine
 * status, but opening the store leaves time paused.
 */
using UnityEngine;

public class CardLocked : BaseMenu {

    void Start(){
        GameManager.Instance.lightbulb.SetActive(false);
        Time.timeScale = 0;
    }

    public void CloseClicked(){
        Time.timeScale = 1;
        GamePlay.Instance.UpdateMachineStatus();
        GameManager.Instance.lightbulb.SetActive(true);
        MenuManager.Instance.PopMenu();
    }

    public void OpenStore(){
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }
}
