/*
 * Keeps five dictionaries of PrefabPool objects, one per PREFAB_TYPE value below 5. Each is keyed
 * by the prefab name with "/" replaced by "_". Init must run first, since SpawnObject returns null
 * until the dictionaries exist. SpawnObject creates a pool on the first request, using the
 * resource folder for the type, then spawns from it. DespawnObject resets a sprite's colour and
 * returns the object to its pool, or destroys it when no pool matches. ClearPool and ClearObject
 * destroy the pools of one type or of every type.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PrefabPoolManager : TSingleton<PrefabPoolManager>
{
    private bool bInit;
    /// <summary>
    /// Indexed by (int)PREFAB_TYPE; calls reject values of 5 or more.
    /// </summary>
    private Dictionary<string, PrefabPool>[] prefabPools = new Dictionary<string, PrefabPool>[5];

    private PrefabPoolManager()
    {
    }
    public void Init()
    {
        // Repeat calls return early, so existing pools are kept.
        if (this.bInit == true)
            return;
        this.bInit = true;
        for (int i = 0; i < prefabPools.Length; i++)
        {
            prefabPools[i] = new Dictionary<string, PrefabPool>();
        }
    }
    public GameObject SpawnObject(string prefabName, PREFAB_TYPE type, int defaultCount = 1)
    {
        if ((int)type >= 5)
            return null;
        if (prefabPools[(int)type] == null)
            return null;
        // A name like "fx/hit" is keyed as "fx_hit", while the pool itself gets the unchanged
        // name.
        if (prefabPools[(int)type].ContainsKey(Singleton.GetPrefabName(prefabName)) == false)
        {
            string path = string.Empty;
            switch (type)
            {
                case PREFAB_TYPE.KNIFE: path = ResourceHelper.knife_path; break;
                case PREFAB_TYPE.ANIMATION: path = ResourceHelper.animation_path; break;
                case PREFAB_TYPE.EFFECT: path = ResourceHelper.effect_path; break;
                case PREFAB_TYPE.FRUIT: path = ResourceHelper.fruit_path; break;
                case PREFAB_TYPE.SPRITE: path = ResourceHelper.sprite_path; break;
                // Types without a folder return null and create no pool.
                default: return null;
            }
            // defaultCount only counts when the pool is created; later calls ignore it.
            PrefabPool pool = new PrefabPool(path, prefabName, defaultCount, false);
            prefabPools[(int)type].Add(Singleton.GetPrefabName(prefabName), pool);
        }
        return prefabPools[(int)type][Singleton.GetPrefabName(prefabName)].Spawn();
    }
    public void DespawnObject(GameObject prefab, PREFAB_TYPE type)
    {
        if (prefab != null)
        {
            // Pools are keyed through GetPrefabName; with no matching pool the object is destroyed.
            string prefabName = Singleton.GetPrefabName(prefab.name);
            DespawnObject(prefabName, type, prefab);
        }
    }
    public Dictionary<string, PrefabPool> GetPoolByType(PREFAB_TYPE type)
    {
        if ((int)type >= 5)
            return null;
        return prefabPools[(int)type];
    }
    public void DespawnIsDestroyGo(string prefabName, PREFAB_TYPE type)
    {
        if ((int)type >= 5)
            return;
        if (prefabPools[(int)type].ContainsKey(Singleton.GetPrefabName(prefabName)) == false)
            return;
        prefabPools[(int)type][Singleton.GetPrefabName(prefabName)].DespawnIsDestroy();
    }
    public void ClearPool(PREFAB_TYPE type)
    {
        if (prefabPools[(int)type] != null)
        {
            // Each pool is destroyed with false, then the dictionary is emptied so the next spawn
            // builds a new pool.
            var enumerator = prefabPools[(int)type].GetEnumerator();
            while (enumerator.MoveNext())
            {
                prefabPools[(int)type][enumerator.Current.Key].Destroy(false);
            }
            prefabPools[(int)type].Clear();
        }
    }
    public void ClearObject()
    {
        // A null first slot means Init has not run, so there is nothing to clear.
        if (prefabPools[0] == null)
            return;
        for (int i = 0; i < prefabPools.Length; i++)
        {
            var enumerator = prefabPools[(int)i].GetEnumerator();
            while (enumerator.MoveNext())
            {
                // Unlike ClearPool, this passes true to every pool of every type.
                prefabPools[i][enumerator.Current.Key].Destroy(true);
            }
            prefabPools[i].Clear();
        }
    }
    public string GetPrefabName(string prefabName)
    {
        // "a/b" and "a_b" give the same key, so they share a pool.
        return prefabName.Replace("/", "_");
    }
    private void DespawnObject(string prefabName, PREFAB_TYPE type, GameObject prefab)
    {
        // The colour is reset first, so a reused or destroyed sprite no longer carries its tint.
        _ResetOnDespawn(type, prefab);

        if (prefabPools[(int)type].ContainsKey(prefabName) == false)
        {
            // Objects with no pool of this type are destroyed rather than kept.
            Object.Destroy(prefab);
            return;
        }

        prefabPools[(int)type][prefabName].Despawn(prefab, true);
    }
    private static void _ResetOnDespawn(PREFAB_TYPE type, GameObject prefab)
    {
        if (prefab == null)
            return;
        var sr = prefab.GetComponent<SpriteRenderer>();
        if (sr != null)
        {
            sr.color = Color.white;
        }
    }
}
