/*
 * Common ScriptableObject base type shared by the event assets; it has no members.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public abstract class DORROLIXGameEventBase : ScriptableObject
    {

    }
}
