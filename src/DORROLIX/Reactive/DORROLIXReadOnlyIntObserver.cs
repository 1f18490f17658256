/*
 * Closes the generic observer base over DORROLIXReadOnlyInt and a non-generic UnityEvent subclass,
 * which Unity needs for serialization.
 */
using DORROLIX.Reactive;
using UnityEngine;

[System.Serializable]
public class DORROLIXReadOnlyIntUnityEvent : UnityEngine.Events.UnityEvent<DORROLIXReadOnlyInt>
{

}

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class DORROLIXReadOnlyIntObserver : DORROLIXMonoObserverBase<DORROLIXReadOnlyInt, DORROLIXReadOnlyIntUnityEvent>
    {
    }
}
