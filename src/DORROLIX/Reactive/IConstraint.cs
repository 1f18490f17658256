/*
 * Lets callers attach a Normalize<T> callback, getting an IDisposable handle back for that
 * registration.
 */
using System;

namespace DORROLIX.Reactive
{
    public interface IConstraint<T>
    {
        IDisposable AddConstraint(Normalize<T> a_normalizer);
    }
}
