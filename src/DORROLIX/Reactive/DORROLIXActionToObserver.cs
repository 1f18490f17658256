using System;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// Observer made of callbacks; a callback left null is skipped.
    /// </summary>
    public class DORROLIXActionToObserver : Observer
    {
        private readonly Action m_onNext;
        private readonly Action m_onCompleted;

        public DORROLIXActionToObserver(Action a_onNext, Action a_onCompleted = null)
        {
            m_onNext = a_onNext;
            m_onCompleted = a_onCompleted;
        }

        public void OnNext() => m_onNext?.Invoke();
        public void OnCompleted() => m_onCompleted?.Invoke();
    }

    /// <summary>
    /// The same as above, with a value passed to the OnNext callback.
    /// </summary>
    public class DORROLIXActionToObserver<T> : Observer<T>
    {
        private readonly Action<T> m_onNext;
        private readonly Action m_onCompleted;

        public DORROLIXActionToObserver(Action<T> a_onNext, Action a_onCompleted = null)
        {
            m_onNext = a_onNext;
            m_onCompleted = a_onCompleted;
        }

        public void OnNext(T a_value) => m_onNext?.Invoke(a_value);
        public void OnCompleted() => m_onCompleted?.Invoke();
    }
}
