/*
 * Declares a callback that adjusts a value in place through its ref parameter.
 */
namespace DORROLIX.Reactive
{
    public delegate void Normalize<T>(ref T a_value);
}
