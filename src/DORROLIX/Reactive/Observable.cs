/*
 * Declares subscribe contracts for parameterless and typed covariant streams, each returning an
 * IDisposable.
 */
using System;

namespace DORROLIX.Reactive
{
    public interface Observable
    {
        IDisposable Subscribe(Observer a_observer);
    }

    public interface Observable<out T>
    {
        IDisposable Subscribe(Observer<T> a_observer);
    }
}
