/*
 * Binds the observer base to ScoreMultiplierData and a non-generic serializable UnityEvent
 * subclass, the form Unity can serialize.
 */
using DORROLIX.Reactive;
using UnityEngine;

[System.Serializable]
public class ScoreMultiplierDataUnityEvent : UnityEngine.Events.UnityEvent<ScoreMultiplierData>
{

}

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class ScoreMultiplierDataMonoObserver : DORROLIXMonoObserverBase<ScoreMultiplierData, ScoreMultiplierDataUnityEvent>
    {
    }
}
