/*
 * Invokes a UnityEvent set in the inspector each time a subscribed Observable fires. OnEnable
 * subscribes this component and OnDisable disposes the returned handle. Completion is accepted but
 * does nothing.
 */
using DORROLIX.Attributes;
using UnityEngine;
using UnityEngine.Events;

namespace DORROLIX.Reactive
{
    public class DORROLIXMonoObserver : DORROLIXBindBehaviour, Observer
    {
        private Observable m_observable;
        private System.IDisposable m_unSubscriber;

        [SerializeField] [Implements(nameof(m_observable),true)]
        protected Object m_implementer;
        [SerializeField] protected UnityEvent m_onNext;
        
        [Tooltip("Just for Developer object notes")]
        public string Info = string.Empty;
        
        #region Interfaces
    
        public void OnNext() => m_onNext.Invoke();
        public void OnCompleted() 
        {}
    
        #endregion

        #region Mono

        private void OnEnable()
        {
            if( gameObject.activeInHierarchy )
            {
                // Nothing in this class assigns m_observable, so it must already reference the
                // source named on m_implementer when this runs, otherwise the call throws.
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
