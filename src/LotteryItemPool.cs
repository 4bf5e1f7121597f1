/*
 * Keeps a reusable GameObject list for each PoolType. The argument-less AddPool must run first to
 * create an empty list for every enum value. After that, AddPool(go, type) stores objects and
 * GetPoolObject hands them back in the order they were added. ClearPool empties the lists but
 * keeps the keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LotteryItemPool : MonoBehaviour
{

    private List<GameObject> itemPool;

    public enum PoolType
    {
        D4_D3_D2=1,
        COLOK_JITU2=2,
        COLOK_BEBAS=3,
        COLOK_BEBAS_2D=4,
        COLOK_NAGA=5,
        SHIO=6,
        TENGAH_TEPI=7,
        DASAR=8,
        D5050=9,
        SILANG_HOMO=10,
        KEMBANG_KEMPIS=11,
        KOMBINASI =12,
        Money=13,
        Title=14,
    }
      public Dictionary<PoolType, List<GameObject>> allPool = new Dictionary<PoolType, List<GameObject>>();

    public void Create()
    {
    }

    public void ClearPool()
    {
        foreach(List<GameObject> ga in allPool.Values)
        {
            ga.Clear();
        }
    }
    public void AddPool(GameObject go, PoolType ptype)
    {
        // Throws KeyNotFoundException if the list-creating AddPool has not run.
        allPool[ptype].Add(go);
    }

    void Start()
    {

    }

    void Update()
    {

    }
    public void AddPool()
    {
        allPool.Clear();
        foreach (PoolType pt in Enum.GetValues(typeof(PoolType)))
        {

            // Each enum value gets its own new list; the itemPool field ends up holding the last
            // one.
            itemPool = new List<GameObject>();
            allPool.Add(pt, itemPool);
        }

    }

    public GameObject GetPoolObject(PoolType typeName)
    {
        GameObject obj = null;

        // Returns null on an empty list, so the caller must create a fresh object.
        if (allPool[typeName].Count > 0)
        {
            obj = allPool[typeName][0];
            allPool[typeName].RemoveAt(0);
        }
        return obj;
    }


}
