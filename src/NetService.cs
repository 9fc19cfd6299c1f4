using System;
using UnityEngine;

public class NetService : MonoBehaviour
{
    Action<bool> callback;

    /// <summary>
    /// Calls back on the next frame with whether the machine has a network.
    /// </summary>
    public static void IsNetReachable(Action<bool> callback)
    {
        new GameObject("NetService").AddComponent<NetService>().callback = callback;
    }

    void Update()
    {
        callback(Application.internetReachability != NetworkReachability.NotReachable);
        Destroy(gameObject);
    }
}
