/*
 * Pools GameObjects through an asset. Setup creates Count inactive instances of Prefab, GetObject
 * hands out the first stored instance or makes one when empty, and Return deactivates an instance
 * and stores it again. Each instance's PoolObject records its pool and type, so its own Return
 * puts it back and then runs OnReturn. OnCreate reports every new instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PoolObject : MonoBehaviour
{
    [NonSerialized]
    public ScriptablePool Pool;

    [NonSerialized]
    public PoolEnum Type;

    public Action OnReturn; 

    public void Construct(ScriptablePool a_pool, PoolEnum a_type)
    {
        Pool = a_pool;
        Type = a_type;
    }

    public void Return()
    {
        // With no pool set, the object is only deactivated before OnReturn runs.
        gameObject.SetActive(false);

        if (Pool)
        {
            Pool.Return(gameObject);
        }

        if(OnReturn != null)
        {
            OnReturn();
        }
    }
}

[CreateAssetMenu(fileName = "Pool", menuName = "Pool/Pool")]
public class ScriptablePool : ScriptableObject
{
    public PoolEnum Type; 
    public GameObject Prefab;
    public int Count;

    /// <summary>
    /// Holds only idle instances; handed-out objects leave the list and come back through Return.
    /// </summary>
    private List<GameObject> m_objects;

    [NonSerialized]
    public Action<GameObject> OnCreate;

    public void Setup()
    {
        m_objects = new List<GameObject>();
        for (int i = 0; i < Count; i++)
        {
            AddNew();
        }
    }

    public GameObject GetObject()
    {
        if(m_objects.Count == 0)
        {
            AddNew();
        }

        // Takes from the front while returns join the back, so idle instances are reused in turn.
        GameObject l_go = m_objects[0]; 
        m_objects.RemoveAt(0);

        return l_go;
    }

    private void AddNew()
    {
        // The prefab needs a PoolObject component, otherwise this fails on null. It is deactivated
        // before it knows its pool, so a return on that first disable does not store it twice.
        PoolObject l_poolObject = Instantiate(Prefab, Vector3.zero, Quaternion.identity).GetComponent<PoolObject>();
        l_poolObject.gameObject.SetActive(false);
        l_poolObject.Construct(this, Type);

        m_objects.Add(l_poolObject.gameObject);

        if(OnCreate != null)
        {
            OnCreate(l_poolObject.gameObject);
        }
    }

    public void Return(GameObject a_go)
    {
        a_go.SetActive(false);
        m_objects.Add(a_go);
    }

}
