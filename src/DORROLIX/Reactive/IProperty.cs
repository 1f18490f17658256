/*
 * Adds a setter to the property's Value, hiding the read-only getter with new.
 */
namespace DORROLIX.Reactive
{
    public interface IProperty<T> : IReadOnlyProperty<T>
    {
        new T Value { get; set; }
    }
}
