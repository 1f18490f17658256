using System;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// Follows a source stream: Value is the last value the source sent, or the default before
    /// the first one, and each new value is passed on to this property's subscribers.
    /// </summary>
    public class DORROLIXReadOnlyObservableProperty<T> : IReadOnlyObservableProperty<T>
    {
        private T m_value;
        private readonly DORROLIXSubject<T> m_subject = new DORROLIXSubject<T>();

        public DORROLIXReadOnlyObservableProperty(Observable<T> a_source)
        {
            a_source.Subscribe(OnSourceNext, OnSourceCompleted);
        }

        public T Value => m_value;

        public IDisposable Subscribe(Observer<T> a_observer) => m_subject.Subscribe(a_observer);

        private void OnSourceNext(T a_value)
        {
            m_value = a_value;
            m_subject.OnNext(a_value);
        }

        /// <summary>
        /// The source's completion is passed on, so subscribers are dropped with it.
        /// </summary>
        private void OnSourceCompleted()
        {
            m_subject.OnCompleted();
        }
    }
}
