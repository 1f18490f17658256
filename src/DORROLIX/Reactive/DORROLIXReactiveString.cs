/*
 * Creatable observable string asset; its value and subscriptions come from the reactive variable
 * base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_Str", menuName = "Asset Variable/Reactive/String")]
    public class DORROLIXReactiveString : DORROLIXReactiveVariable<string>
    {
    }
}
