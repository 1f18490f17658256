/*
 * Keeps a collection asset in step with a component on this object. Awake and OnValidate resolve
 * and cache the component, and throw when it is missing. OnEnable adds the component to the
 * collection, OnDisable removes it only under RemoveOnDisable, and OnDestroy always removes it.
 */
using System;
using UnityEngine;

namespace DORROLIX.Reactive
{
    public abstract class DORROLIXItemBase<T,K> : MonoBehaviour where T : Component where K : DORROLIXScriptableCollection<T>
    {
        [SerializeField] protected ItemBehaviour m_itemBehaviour;
        [SerializeField] protected T m_target;
        [SerializeField] protected K m_collection;
        
        protected virtual void Awake()
        {
            TakeTarget();
        }
        
        protected virtual void OnEnable()
        {
            // The collection ignores duplicates, so an item kept under StayOnDisable and then
            // enabled again is not added a second time.
            m_collection.Add( Target );
        }

        protected void OnDisable()
        {
            if( m_itemBehaviour == ItemBehaviour.RemoveOnDisable )
            {
                m_collection.Remove( m_target );
            }
        }
        
        protected void OnDestroy()
        {
          m_collection.Remove( m_target );
        }

        protected void OnValidate()
        {
            TakeTarget();
        }


        private void TakeTarget()
        {
            if( Target != null )
            {
              return;
            }

            // This is reached only when GetComponent also found nothing, so a missing required
            // component fails at editor validation as well as at Awake.
            throw new NullReferenceException( $"The component {typeof(T).Name} was required and not found" );
        }

        /// <summary>
        /// Caches the GetComponent result, and looks again once the cached component is destroyed.
        /// </summary>
        public T Target => m_target != null ? m_target : (m_target = GetComponent<T>());

        public ItemBehaviour Behaviour { get => m_itemBehaviour; set => m_itemBehaviour = value; }

        [Serializable]
        public enum ItemBehaviour
        {
            RemoveOnDisable,
            StayOnDisable
        }
    }
}
