/*
 * Holds a readable Value; out T lets an IReadOnlyProperty<Derived> be used as an
 * IReadOnlyProperty<Base>.
 */
namespace DORROLIX.Reactive
{
    public interface IReadOnlyProperty<out T>
    {
        T Value { get; }
    }
}
