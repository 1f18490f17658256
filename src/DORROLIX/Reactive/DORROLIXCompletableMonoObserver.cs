/*
 * Relays a subscribed Observable's OnNext and OnCompleted signals to two UnityEvents set in the
 * inspector. The subscription is taken when the object is enabled and released through its handle
 * when it is disabled.
 */
using DORROLIX.Attributes;
using UnityEngine;
using UnityEngine.Events;

namespace DORROLIX.Reactive
{
    public class DORROLIXCompletableMonoObserver : DORROLIXBindBehaviour , Observer 
    {
        private Observable m_observable;
        private System.IDisposable m_unSubscriber;

        [SerializeField] [Implements(nameof(m_observable),true)]
        protected Object m_implementer;
        [SerializeField] protected UnityEvent m_onNext;
        [SerializeField] protected UnityEvent m_onCompleted;

        #region Interfaces
    
            public void OnNext() => m_onNext.Invoke();
            public void OnCompleted() => m_onCompleted.Invoke();
        
        #endregion
    
        #region Mono
    
            private void OnEnable()
            {
                if( gameObject.activeInHierarchy )
                {
                    // Nothing in this class assigns m_observable, so it must already hold the
                    // source named by the Implements attribute when this runs, or the call throws.
                    m_unSubscriber = m_observable.Subscribe( this );
                }
            }

            private void OnDisable()
            {
                if( m_unSubscriber != null )
                {
                    m_unSubscriber.Dispose();
                }
            }
    
        #endregion
    
    }

}
