/*
 * Panel that shows the localized text for a prop type's suit and hides itself when its Close child
 * is clicked.
 */
using UnityEngine;

public class PagePrivilegePacks : MonoBehaviour
{
    void Awake()
    {
        UIEventListener.Get(transform.FindChild("Close").gameObject).onClick = Close;
    }

    void Close(GameObject button)
    {
        gameObject.SetActive(false);
    }

    public void ShowPropSuit(PropType type)
    {
        // The localization key is the PropType name followed by Suit.
        transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get(type + "Suit");
        gameObject.SetActive(true);
    }
}
