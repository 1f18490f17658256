/*
 * Exposes a read-only flag that reports whether an object is disposed.
 */
namespace DORROLIX.Reactive
{
    public interface IDisposableState
    {
        bool IsDisposed { get; }
    }
}
