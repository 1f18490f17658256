/*
 * Forwards a component collection's add and remove notifications to UnityEvents wired in the
 * inspector, for as long as this behaviour is enabled. OnEnable subscribes to both streams and
 * keeps both handles in one disposable set. OnDisable disposes that set, which ends both
 * subscriptions together. m_collection must be assigned before the object is enabled, because
 * OnEnable reads it without a null check.
 */
using UnityEngine;
using UnityEngine.Events;
using DORROLIX.Utilities;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class DORROLIXCollectionObserverBase<T,K,U> : MonoBehaviour where T : Component where K : DORROLIXScriptableCollection<T> where U : UnityEvent<T>
    {        
        private readonly DORROLIXDisposableSet m_disposablesSet = new DORROLIXDisposableSet();

        [SerializeField] protected K m_collection;
        [SerializeField] protected U m_onAdd;
        [SerializeField] protected U m_onRemove;

        private void OnEnable()
        {
            m_collection.OnAdd().Subscribe( OnAdd ).AddTo(m_disposablesSet);
            m_collection.OnSub().Subscribe( OnSub ).AddTo(m_disposablesSet);
        }

        private void OnDisable()
        {
            m_disposablesSet.Dispose();
        }
        
        private void OnAdd(T a_item)
        {
            m_onAdd.Invoke( a_item );
        }

        private void OnSub(T a_item)
        {
            m_onRemove.Invoke( a_item );
        }

    }
}
