/*
 * Spawns pooled ThrowItems near this object in five groups, each a Poolhandler that builds one
 * ThrowitemPool per DropItemPair and keys it by the pair's ScriptableEnum. Start must run
 * Initialize on every handler before any spawn, because the dictionaries are created there.
 * Spawning by enum tries the groups in a fixed order and stops at the first that owns the key. A
 * random spawn picks any pool within one group.
 */
using DORROLIX.Reactive;
using DORROLIX.Reactive.Pooling;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Poolhandler
{
    public List<DropItemPair> Pairs;

    /// <summary>
    /// Maps list position to enum so SpawnRandom can turn a random index into a key. Keys run from
    /// 0 to Pairs.Count - 1.
    /// </summary>
    private Dictionary<int, ScriptableEnum> m_indexToEnum;
    private Dictionary<ScriptableEnum, ThrowitemPool> m_pools;

    public void Initialize()
    {
        m_pools = new Dictionary<ScriptableEnum, ThrowitemPool>();
        m_indexToEnum = new Dictionary<int, ScriptableEnum>();
        // Each prefab must carry a ThrowItem component. A second pair with the same Enum makes the
        // Add below throw.
        for (int index = 0; index < Pairs.Count; index++)
        {
            ThrowitemPool l_pool = DORROLIXPool<ThrowItem>.Instantiate<ThrowitemPool>(Pairs[index].Prefab.GetComponent<ThrowItem>())
                .UnderNewTransform(Pairs[index].Prefab.name + " Pool")
                .WithInitSize(5)
                .Create();
            l_pool.SetEnum(Pairs[index].Enum);
            m_indexToEnum.Add(index, Pairs[index].Enum);
            m_pools.Add(Pairs[index].Enum, l_pool);
        }
    }

    public void DisableAllActive()
    {
        foreach (KeyValuePair<ScriptableEnum, ThrowitemPool> l_pool in m_pools)
        {
            l_pool.Value.DisableAllActive();
        }
    }

    public ThrowItem TrySpawn(Vector3 a_posititon, ScriptableEnum a_enum)
    {
        ThrowitemPool l_pool;
        if(m_pools.TryGetValue(a_enum, out l_pool))
        {
            return l_pool.Spawn(a_posititon);
        }
        // Null means this group has no pool for the enum, and DropitemSpawner.Spawn then moves on
        // to the next group.
        return null;
    }

    public ThrowItem SpawnRandom(Vector3 a_posititon)
    {
        // The integer Range excludes its upper bound, so 3 pools give index 0, 1 or 2, each a
        // valid key. An empty Pairs list gives 0, which has no entry, so the lookup throws.
        int l_index = UnityEngine.Random.Range(0, m_pools.Count);
        ScriptableEnum l_enum = m_indexToEnum[l_index];
        return TrySpawn(a_posititon, l_enum);
    }

}

public class DropitemSpawner : MonoBehaviour
{
    [SerializeField] private Poolhandler m_good;
    [SerializeField] private Poolhandler m_bad;

    [SerializeField] private Poolhandler m_lives;
    [SerializeField] private Poolhandler m_multipiers;
    [SerializeField] private Poolhandler m_timeSlowdown;

    private List<ThrowItem> m_activeItems = new List<ThrowItem>();

    void Start()
    {
        m_good.Initialize();
        m_bad.Initialize();
        m_lives.Initialize();
        m_multipiers.Initialize();
        m_timeSlowdown.Initialize();
    }

    public void ClearActive()
    {
        m_bad.DisableAllActive();
        m_good.DisableAllActive();
        m_lives.DisableAllActive();
        m_multipiers.DisableAllActive();
        m_timeSlowdown.DisableAllActive();
    }

    public Vector3 GetLocation()
    {
        Vector3 l_pos = transform.position;
        // y and z stay at the spawner's. x varies within [-2, 2], so a spawner at x 1 places items
        // between -1 and 3.
        l_pos.x += UnityEngine.Random.Range(-2.0f, 2.0f);
        return l_pos;
    }

    /// <summary>
    /// If no group owns the enum, nothing spawns and the call returns without any signal.
    /// </summary>
    public void Spawn(ScriptableEnum a_enum)
    {
        Vector3 l_pos = GetLocation();
        ThrowItem l_item;

        l_item = m_good.TrySpawn(l_pos, a_enum);

        if (l_item == null)
        {
            l_item = m_bad.TrySpawn(l_pos, a_enum);
        }

        if (l_item == null)
        {
            l_item = m_lives.TrySpawn(l_pos, a_enum);
        }

        if (l_item == null)
        {
            l_item = m_multipiers.TrySpawn(l_pos, a_enum);
        }

        if (l_item == null)
        {
            l_item = m_timeSlowdown.TrySpawn(l_pos, a_enum);
        }
    }

    public void SpawnRandomGood()
    {
        Vector3 l_pos = GetLocation();
        m_good.SpawnRandom(l_pos);
    }

    public void SpawnRandomBad()
    {
        Vector3 l_pos = GetLocation();
        m_bad.SpawnRandom(l_pos);
    }

    public void SpawnRandomLife()
    {
        Vector3 l_pos = GetLocation();
        m_lives.SpawnRandom(l_pos);
    }

    public void SpawnRandomMultipier()
    {
        Vector3 l_pos = GetLocation();
        m_multipiers.SpawnRandom(l_pos);
    }

    public void SpawnRandomSlowDown()
    {
        Vector3 l_pos = GetLocation();
        m_timeSlowdown.SpawnRandom(l_pos);
    }
}
