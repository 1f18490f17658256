/*
 * Closes the observer base over SoundEnum and a serializable non-generic UnityEvent subclass.
 */
using DORROLIX.Reactive;
using UnityEngine;

[System.Serializable]
public class SoundEnumUnityEvent : UnityEngine.Events.UnityEvent<SoundEnum>
{

}

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class SoundEnumMonoObserver : DORROLIXMonoObserverBase<SoundEnum, SoundEnumUnityEvent>
    {
    }
}
