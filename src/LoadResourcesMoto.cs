/*
 * Loads each bike model from Resources at most once, parents the copy under MotoList and keeps it
 * hidden until asked for; Awake must run before any load, since copies are parented to motoList.
 */
using UnityEngine;

/// <summary>
/// Keeps one hidden copy of each bike model under motoList.
/// </summary>
public class LoadResourcesMoto : MonoBehaviour
{
    public static GameObject motoList;

    static GameObject[] motos = new GameObject[GameConfig.Motos.Count];

    void Awake()
    {
        motoList = new GameObject("MotoList");
    }

    public static void GetAllMoto()
    {
        for (int i = 0; i < motos.Length; i++)
        {
            Load(i);
        }
    }

    static void Load(int index)
    {
        if (motos[index] == null)
        {
            motos[index] = (GameObject)Instantiate(Resource.LoadResource(Config.ResourcePath.motoRoot + GameConfig.Motos[index].Name));
            motos[index].transform.parent = motoList.transform;
            motos[index].SetActive(false);
        }
    }

    public static void SetShow(bool show)
    {
        foreach (GameObject moto in motos)
        {
            if (moto != null)
            {
                moto.SetActive(show);
            }
        }
    }

    public static GameObject GetMoto(int index)
    {
        // Shows the requested bike but leaves the others as they are; SetShow hides or shows every
        // loaded one.
        Load(index);
        motos[index].SetActive(true);
        return motos[index];
    }
}
