namespace DORROLIX.Reactive
{
    /// <summary>
    /// A value that can be read and watched but not set. T is covariant (out), like both of the
    /// interfaces it joins.
    /// </summary>
    public interface IReadOnlyObservableProperty<out T> : IReadOnlyProperty<T>, Observable<T>
    {
    }
}
