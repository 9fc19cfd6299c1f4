/*
 * Keeps two registries of GameObjects. The first is a pool of spawned instances keyed by instance
 * ID, each tagged with a resource name, a cache type and an in-use flag. The second is a map of
 * original objects keyed by OrignalObjectName. Callers add instances, take a free one by name,
 * hand it back with SetGameObjectIsUsed(id, false), and destroy or clear entries when done.
 * Clearing the pool only empties the dictionary, whereas DestroyGameObject and
 * ClearObjectByOrignalCache also destroy the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GlobalCacheSys
{
	/// <summary>
	/// Returns the first free entry with this name, in dictionary enumeration order, and marks it
	/// used; returns null when none is free.
	/// </summary>
	public static GameObject GetGameObject(ResourceName name)
	{
		GameObject result = null;
		foreach (KeyValuePair<int, GameObjectConfig> keyValuePair in GlobalCacheSys.gameObjectCache)
		{
			if (keyValuePair.Value.resName == name && !keyValuePair.Value.isUsed)
			{
				result = keyValuePair.Value.obj;
				GlobalCacheSys.SetGameObjectIsUsed(result.GetInstanceID(), true);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns a match whether or not it is in use, and leaves its in-use flag unchanged.
	/// </summary>
	public static GameObject GetGameObjectIgnoreIsUse(ResourceName name)
	{
		GameObject result = null;
		foreach (KeyValuePair<int, GameObjectConfig> keyValuePair in GlobalCacheSys.gameObjectCache)
		{
			if (keyValuePair.Value.resName == name)
			{
				result = keyValuePair.Value.obj;
				break;
			}
		}
		return result;
	}

	public static List<GameObject> GetGameObjects(GlobalCacheType cacheType)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (KeyValuePair<int, GameObjectConfig> keyValuePair in GlobalCacheSys.gameObjectCache)
		{
			if (keyValuePair.Value.cacheType == cacheType)
			{
				list.Add(keyValuePair.Value.obj);
			}
		}
		return list;
	}

	public static void AddCacheGameObject(GameObject obj, ResourceName name, GlobalCacheType cacheType)
	{
		// New entries start as in use, and Dictionary.Add throws if the same instance is added
		// twice.
		GlobalCacheSys.gameObjectCache.Add(obj.GetInstanceID(), new GameObjectConfig(obj, name, true, cacheType));
	}

	public static void AddCacheGameOrignalObject(OrignalObjectName type, GameObject obj)
	{
		// Throws if a second object is added under the same name.
		GlobalCacheSys.gameObjectOrignal.Add(type, obj);
	}

	public static void DestroyGameObject(int gameObjectID)
	{
		if (GlobalCacheSys.gameObjectCache.ContainsKey(gameObjectID))
		{
			UnityEngine.Object.Destroy(GlobalCacheSys.gameObjectCache[gameObjectID].obj);
			GlobalCacheSys.gameObjectCache.Remove(gameObjectID);
		}
	}

	public static void SetGameObjectIsUsed(int gameObjectID, bool isUsed)
	{
		if (GlobalCacheSys.gameObjectCache.ContainsKey(gameObjectID))
		{
			GlobalCacheSys.gameObjectCache[gameObjectID].isUsed = isUsed;
		}
	}

	public static GameObject GetOrignalObject(OrignalObjectName name)
	{
		GameObject result = null;
		if (GlobalCacheSys.gameObjectOrignal.ContainsKey(name))
		{
			result = GlobalCacheSys.gameObjectOrignal[name];
		}
		return result;
	}

	public static int GetObjectCacheCount()
	{
		return GlobalCacheSys.gameObjectCache.Count;
	}

	public static int GetOrignalCacheCount()
	{
		return GlobalCacheSys.gameObjectOrignal.Count;
	}

	public static void ClearAllCache(GlobalCacheType cacheType)
	{
		// Any other cache type leaves the pool untouched.
		if (cacheType != GlobalCacheType.GameObjectCache)
		{
			return;
		}
		GlobalCacheSys.gameObjectCache.Clear();
	}

	public static void ClearAllGameObjectCache()
	{
		GlobalCacheSys.gameObjectCache.Clear();
	}

	public static void ClearObjectByOrignalCache(OrignalObjectName name)
	{
		if (GlobalCacheSys.gameObjectOrignal.ContainsKey(name))
		{
			UnityEngine.Object.Destroy(GlobalCacheSys.gameObjectOrignal[name].gameObject);
			GlobalCacheSys.gameObjectOrignal.Remove(name);
		}
	}

	private static Dictionary<OrignalObjectName, GameObject> gameObjectOrignal = new Dictionary<OrignalObjectName, GameObject>();

	public static Dictionary<int, GameObjectConfig> gameObjectCache = new Dictionary<int, GameObjectConfig>();
}
/// <summary>
/// A mutable pool entry; SetGameObjectIsUsed flips isUsed in place.
/// </summary>
public class GameObjectConfig
{
	public GameObjectConfig(GameObject obj, ResourceName resName, bool isUsed, GlobalCacheType cacheType)
	{
		this.obj = obj;
		this.resName = resName;
		this.isUsed = isUsed;
		this.cacheType = cacheType;
	}

	public GameObject obj;

	public bool isUsed;

	public ResourceName resName;

	public GlobalCacheType cacheType;
}
