/*
 * Each PoolID keeps a list of clones. A request returns the first inactive clone, reactivated, or
 * else clones prefabs[(int)id] and keeps the new object. An object becomes reusable once it is
 * deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public enum PoolID { Note, GreatText, NiceText, BadText, MissText }

/// <summary>
/// Reuses inactive objects made from one prefab per PoolID (prefabs in PoolID order).
/// </summary>
public class PoolingSystem : Singleton<PoolingSystem>
{
    public GameObject[] prefabs;
    private Dictionary<PoolID, List<GameObject>> pools = new Dictionary<PoolID, List<GameObject>>();

    public GameObject CreateNewObjectInPool(PoolID id)
    {
        if (!pools.ContainsKey(id))
            pools[id] = new List<GameObject>();

        foreach (GameObject pooled in pools[id])
        {
            // Null entries are skipped rather than reused.
            if (pooled != null && !pooled.activeSelf)
            {
                pooled.SetActive(true);
                return pooled;
            }
        }

        GameObject created = Instantiate(prefabs[(int)id]);
        pools[id].Add(created);
        return created;
    }
}
