/*
 * Indexes ScriptablePool assets by their PoolEnum when Initialize runs, calling Setup on each, and
 * serves lookups by that key. For an unknown key both GetObject forms return null, and Return does
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PoolManager", menuName = "Pool/PoolManager")]
public class ScriptablePoolManager : ScriptableInitializeable
{
    [SerializeField] public List<ScriptablePool> m_scriptablePools;

    private Dictionary<PoolEnum, ScriptablePool> m_pools;

    public override void Initialize()
    {
        m_pools = new Dictionary<PoolEnum, ScriptablePool>();

        for(int i = 0, n = m_scriptablePools.Count; i < n; i++)
        {
            m_scriptablePools[i].Setup();
            // Add throws when two pools share a Type, which stops initialization at the duplicate.
            m_pools.Add(m_scriptablePools[i].Type, m_scriptablePools[i]);
        }
    }

    public GameObject GetObject(PoolEnum a_type)
    {
        ScriptablePool l_pool;
        if(m_pools.TryGetValue(a_type, out l_pool))
        {
            return l_pool.GetObject();
        }
        return null;
    }

    public T GetObject<T>(PoolEnum a_type, bool a_activateOnSpawn = false) where T : Component
    {
        ScriptablePool l_pool;
        if (m_pools.TryGetValue(a_type, out l_pool))
        {
            T l_tComponent = l_pool.GetObject().GetComponent<T>();
            // Unlike the plain GetObject, this form sets the active state. By default the object
            // stays inactive, so the caller must activate it.
            l_tComponent.gameObject.SetActive(a_activateOnSpawn);

            return l_tComponent;
        }
        return null;
    }

    public void Return(PoolEnum a_type, GameObject a_gameObject)
    {
        ScriptablePool l_pool;
        if (m_pools.TryGetValue(a_type, out l_pool))
        {
           l_pool.Return(a_gameObject);
        }
    }

}
