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
        Transform championship = instance != null ? instance.transform : GameObject.Find("Championship").transform;
        championship.FindChild(name).gameObject.SetActive(show);
    }
}
