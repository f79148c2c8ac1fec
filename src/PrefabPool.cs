using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Objects of one prefab, loaded from path + prefabName. Spawned objects are named prefabName so
/// that PrefabPoolManager finds their pool again on despawn.
/// </summary>
public class PrefabPool
{
    private GameObject prefab;
    private string prefabName;
    private bool isDestroy;
    private List<GameObject> idle = new List<GameObject>();
    private List<GameObject> spawned = new List<GameObject>();

    /// <summary>
    /// defaultCount objects are made at once; isDestroy makes a despawn destroy the object.
    /// </summary>
    public PrefabPool(string path, string prefabName, int defaultCount, bool isDestroy)
    {
        this.prefabName = prefabName;
        this.isDestroy = isDestroy;
        prefab = Resources.Load<GameObject>(path + prefabName);
        prefab.SetActive(false);
        for (int i = 0; i < defaultCount; i++)
        {
            idle.Add(Create());
        }
    }

    private GameObject Create()
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefabName;
        return go;
    }

    public GameObject Spawn()
    {
        GameObject go = idle.Count > 0 ? idle[idle.Count - 1] : Create();
        idle.Remove(go);
        spawned.Add(go);
        go.SetActive(true);
        return go;
    }

    public void Despawn(GameObject go, bool hide)
    {
        spawned.Remove(go);
        if (isDestroy)
        {
            Object.Destroy(go);
            return;
        }
        if (hide)
        {
            go.SetActive(false);
        }
        idle.Add(go);
    }

    /// <summary>
    /// From now on a despawn destroys the object; the idle ones go at once.
    /// </summary>
    public void DespawnIsDestroy()
    {
        isDestroy = true;
        Destroy(false);
    }

    /// <summary>
    /// Destroys the idle objects, and the spawned ones too when all is set.
    /// </summary>
    public void Destroy(bool all)
    {
        idle.ForEach(Object.Destroy);
        idle.Clear();
        if (all)
        {
            spawned.ForEach(Object.Destroy);
            spawned.Clear();
        }
    }
}
