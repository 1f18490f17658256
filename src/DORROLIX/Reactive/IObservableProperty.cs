using System;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// The settable Value comes from IProperty and hides the read-only one, so writes go through
    /// the same name.
    /// </summary>
    public interface IObservableProperty<T> : IReadOnlyObservableProperty<T>, IProperty<T>, IConstraint<T>, IDisposableState, IDisposable
    {
        /// <summary>
        /// Stores the value and notifies even when it equals the current one.
        /// </summary>
        void ForceValueAndNotify(T a_value);
    }
}
