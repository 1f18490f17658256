/*
 * Observable variable asset. Reads, writes, subscriptions and constraints all go to one inner
 * observable property, and disposing the asset disposes that property.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public abstract class DORROLIXReactiveVariable<T> : DORROLIXReadOnlyVariable<T>, IObservableProperty<T>
    {

        private readonly DORROLIXObservableProperty<T> m_inner = new DORROLIXObservableProperty<T>();

        public bool IsDisposed => m_inner.IsDisposed;
        /// <summary>
        /// This hides the base Value, so code that holds this asset as a
        /// DORROLIXReadOnlyVariable&lt;T&gt; reads the serialized m_value and not the inner
        /// property's value.
        /// </summary>
        public new T Value { get => m_inner.Value; set => m_inner.Value = value; }

        public void ForceValueAndNotify( T a_value ) => m_inner.ForceValueAndNotify( a_value );
        public System.IDisposable Subscribe(Observer<T> a_observer) => m_inner.Subscribe( a_observer );
        public System.IDisposable Subscribe(System.Action<T> a_listener ) => m_inner.Subscribe( a_listener );
        public System.IDisposable AddConstraint( Normalize<T> a_normalizer ) => m_inner.AddConstraint(a_normalizer);
        public void Dispose() => m_inner.Dispose();

        public static implicit operator T( DORROLIXReactiveVariable<T> a_property ) => a_property.Value;

    }
}
