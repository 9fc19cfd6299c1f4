using UnityEngine;

public class PageAward : MonoBehaviour
{
    /// <summary>
    /// Opens the page on its child named after Config.CurrentAwardType.
    /// </summary>
    public void ShowAward()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.gameObject.SetActive(child.name == Config.CurrentAwardType.ToString());
        }
        gameObject.SetActive(true);
    }
}
