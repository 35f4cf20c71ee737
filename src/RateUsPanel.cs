using UnityEngine;

public class RateUsPanel : BaseMenu
{
    string rateUsURL = "market://details?id=com.example.checkoutgame";
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void YesBtnCallBack()
    {
        Application.OpenURL(rateUsURL);
        MenuManager.Instance.PopMenu();

    }

    public void NoBtnCallBack()
    {
        MenuManager.Instance.PopMenu();
    }
}
