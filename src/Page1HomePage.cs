/*
 * Home page whose start button switches the UI to Page3ShowPage.
 */
using UnityEngine;

public class Page1HomePage : MonoBehaviour
{
    void Awake()
    {
        UIEventListener.Get(transform.FindChild("StartButton").gameObject).onClick = onClickStartButton;
    }

    void onClickStartButton(GameObject button)
    {
        UISwitcher.SwitchPage(UIPageName.Page3ShowPage);
    }
}
