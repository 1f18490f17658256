/*
 * Generic base for typed event assets. OnNext pushes a value to one private subject owned by the
 * asset, and OnCompleted completes it. The three Subscribe overloads take an observer, a value
 * callback, or a value callback plus a completion callback, and each returns the subject's
 * disposable handle.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public abstract class DORROLIXGameEvent<T> : DORROLIXGameEventBase, ISubject<T>
    {
        private readonly DORROLIXSubject<T> m_subject = new DORROLIXSubject<T>();

        public void OnNext(T a_value) => m_subject.OnNext( a_value );
        public void OnCompleted() => m_subject.OnCompleted();

        public System.IDisposable Subscribe(Observer<T> a_observer) => m_subject.Subscribe( a_observer );
        public System.IDisposable Subscribe(System.Action<T> a_onNext ) => m_subject.Subscribe( a_onNext );
        public System.IDisposable Subscribe(System.Action<T> a_onNext, System.Action a_onCompleted ) => m_subject.Subscribe( a_onNext, a_onCompleted );
    }
}
