/*
 * Binds the observer base to MusicEnum and a serializable non-generic UnityEvent subclass that
 * Unity can store.
 */
using DORROLIX.Reactive;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class MusicEnumUnityEvent : UnityEngine.Events.UnityEvent<MusicEnum>
{

}

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class MusicEnumMonoObserver : DORROLIXMonoObserverBase<MusicEnum, MusicEnumUnityEvent>
    {
    }
}
