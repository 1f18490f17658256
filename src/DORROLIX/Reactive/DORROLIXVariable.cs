/*
 * Empty abstract ScriptableObject base shared by the variable assets.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public abstract class DORROLIXVariable : ScriptableObject
    {

    }
}
