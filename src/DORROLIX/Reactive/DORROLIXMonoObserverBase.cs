/*
 * Component that subscribes itself to an observable while enabled and relays each received value
 * to a UnityEvent set in the inspector. OnEnable subscribes and keeps the returned handle, and
 * OnDisable disposes that handle, so values arrive only between the two calls. OnValidate checks
 * in the editor that the implementer reference is set and is an Observable of T.
 */
using System;
using DORROLIX.Attributes;
using DORROLIX.Reactive;
using DORROLIX.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DORROLIX.Reactive
{
    [Serializable]
    public abstract class DORROLIXMonoObserverBase<T, K> : DORROLIXBindBehaviour, Observer<T>
        where K : UnityEngine.Events.UnityEvent<T>
    {
        protected IDisposable m_disposable;
        protected Observable<T> m_observable;
        
        [Space(5f)]
        [SerializeField, Implements("m_observable", true)]
        protected Object m_implementer;
        
        [SerializeField] protected K m_response;
        
        [Tooltip("Just for Developer object notes")]
        public string Info = string.Empty;

        #region IObserver

        public void OnNext(T a_value)
        {
            // With no response assigned, values are still received but ignored.
            if (m_response != null)
            {
                m_response.Invoke(a_value);
            }
        }
        
        public void OnCompleted()
        {
        }

        #endregion
        
        private void OnEnable()
        {
            // OnDisable disposes this handle, so the subscription ends whenever the component is
            // disabled and is made again on the next enable.
            m_disposable = m_observable.Subscribe(this);
        }
        
        private void OnDisable()
        {
            m_disposable.Dispose();
        }
        
        private void OnValidate()
        {
            var observable = typeof(Observable<T>);
            // A missing implementer only logs an error, while a set object of the wrong type
            // throws.
            if (m_implementer == null)
            {
                Debug.LogError(
                    "An Implementer reference was not established, Remember you have to set an instance of Type Observable[" + typeof(T).Name + "] in the " + gameObject.name + " Game Object");
                return;
            }

            if (!DORROLIXUnityReflector.IsInstanceOf(observable, m_implementer))
            {
                throw new InvalidOperationException(
                    "The given object is not assignable to " + observable + " on" + name);
            }
        }
        
    }
}
