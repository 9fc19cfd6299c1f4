/*
 * Shows or hides a named child of the last-woken championship object; showWindows needs an Awake
 * to have run first.
 */
using UnityEngine;

public class GameChampionship : MonoBehaviour
{
    static GameChampionship instance;

    void Awake()
    {
        instance = this;
    }

    public static void showWindows(string name, bool show)
    {
        instance.transform.FindChild(name).gameObject.SetActive(show);
    }
}
