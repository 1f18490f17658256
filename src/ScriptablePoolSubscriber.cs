/*
 * Forwards pool creation notices to inspector events. Each SubscribePool attaches to the OnCreate
 * action of its listed pools in Start and raises its GameObjectEvent with each new instance.
 * OnDestroy detaches the same callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A concrete subclass lets the inspector serialize an event that carries a GameObject.
/// </summary>
[Serializable]
public class GameObjectEvent : UnityEvent<GameObject>
{

}

public class ScriptablePoolSubscriber : MonoBehaviour
{

    [Serializable]
    public class SubscribePool
    {
        [SerializeField] public GameObjectEvent OnCreate;

        [SerializeField]
        public List<ScriptablePool> Pools = new List<ScriptablePool>();

        public void Setup()
        {
            for(int i = 0; i < Pools.Count; i++)
            {
                // Setup and Release must come in pairs, because a second Setup would register the
                // callback again and raise the event twice per object.
                Pools[i].OnCreate += OnCreateCallback;
            }
        }

        /// <summary>
        /// Unsubscribes, as the pool assets outlive the scene that holds this.
        /// </summary>
        public void Release()
        {
            for(int i = 0; i < Pools.Count; i++)
            {
                Pools[i].OnCreate -= OnCreateCallback;
            }
        }

        public void OnCreateCallback(GameObject a_go)
        {
            OnCreate.Invoke(a_go);
        }
    }

    [SerializeField] private List<SubscribePool> m_pools = new List<SubscribePool>();
 

    public void Start()
    {
        for(int i = 0; i < m_pools.Count; i++)
        {
            m_pools[i].Setup();
        }
    }

    public void OnDestroy()
    {
        for(int i = 0; i < m_pools.Count; i++)
        {
            m_pools[i].Release();
        }
    }
}
