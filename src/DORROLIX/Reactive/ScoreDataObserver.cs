/*
 * Closes the observer base over DropItemScoreData and its serializable UnityEvent subclass, which
 * Unity can store.
 */
using DORROLIX.Reactive;
using UnityEngine;

[System.Serializable]
public class ScoreDataUnityEvent : UnityEngine.Events.UnityEvent<DropItemScoreData>
{
}

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class ScoreDataMonoObserver : DORROLIXMonoObserverBase<DropItemScoreData, ScoreDataUnityEvent>
    {
    }
}
