/*
 * Creatable observable bool asset; its value and subscriptions come from the reactive base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_Bool", menuName = "Asset Variable/Reactive/Bool")]
    public class DORROLIXReactiveBool : DORROLIXReactiveVariable<bool>
    {
    }
}
