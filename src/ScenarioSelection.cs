using UnityEngine;

/// <summary>
/// Scenario picker; the chosen category picks the scene that replay rebuilds.
/// </summary>
public class ScenarioSelection : BaseMenu
{
    public GameObject[] category, locks;

    // Use this for initialization
    void Start()
    {
        if (GameManager.Instance.removeAds == 0)
        {
        }
    }

    public void BackButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Pushing the main menu closes every open menu, so the main menu is left alone on the stack.
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }

    public void CategoryButtonCallBack(int category)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // The index comes from the button; 1 and 2 are the values the replay code maps.
        GameManager.Instance.currentCategory = category;
        MenuManager.Instance.PushMenu(GameManager.GameState.LevelSelection);
    }
}
