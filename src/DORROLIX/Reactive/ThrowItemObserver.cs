/*
 * Binds the observer base to ThrowItem and a serializable non-generic UnityEvent subclass.
 */
using DORROLIX.Reactive;
using UnityEngine;

[System.Serializable]
public class ThrowItemUnityEvent : UnityEngine.Events.UnityEvent<ThrowItem>
{
}

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class ThrowItemMonoObserver : DORROLIXMonoObserverBase<ThrowItem, ThrowItemUnityEvent>
    {
    }
}
