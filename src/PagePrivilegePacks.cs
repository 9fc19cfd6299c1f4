using UnityEngine;

public class PagePrivilegePacks : MonoBehaviour
{
    public void ShowPropSuit(PropType type)
    {
        transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get(type + "Suit");
        gameObject.SetActive(true);
    }
}
