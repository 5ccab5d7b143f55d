using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pools of AI cars, one for each prefab "CarAI0", "CarAI1", ... in Resources.
/// </summary>
public class PoolManager
{
    private static PoolManager instance;
    public static PoolManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PoolManager();
            }
            return instance;
        }
    }

    public List<GameObject> carAIactive = new List<GameObject>();
    private Dictionary<string, GameObject> pools = new Dictionary<string, GameObject>();

    public void InitAllPool()
    {
        pools.Clear();
        GameObject prefab;
        for (int i = 0; (prefab = Resources.Load<GameObject>("CarAI" + i)) != null; i++)
        {
            pools["CarAI" + i] = prefab;
        }
    }

    public GameObject GetObject(string name)
    {
        GameObject go = Object.Instantiate(pools[name]);
        carAIactive.Add(go);
        return go;
    }

    /// <summary>
    /// Stops or restarts every active AI car; a restarted car gets a fresh speed from CarAI.OnEnable.
    /// </summary>
    public void EveryOneEnabled(bool enabled)
    {
        foreach (GameObject go in carAIactive)
        {
            go.GetComponent<CarAI>().enabled = enabled;
        }
    }
}
