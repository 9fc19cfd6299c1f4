using UnityEngine;

public static class Resource
{
    public static Object LoadResource(string path)
    {
        return Resources.Load(path);
    }

    /// <summary>
    /// The template is loaded once and kept in GlobalCacheSys under its name.
    /// </summary>
    public static GameObject GetGameObject(string path, OrignalObjectName name)
    {
        GameObject obj = GlobalCacheSys.GetOrignalObject(name);
        if (obj == null)
        {
            obj = (GameObject)Resources.Load(path);
            GlobalCacheSys.AddCacheGameOrignalObject(name, obj);
        }
        return obj;
    }
}
