/*
 * Creatable observable float asset; its value and subscriptions come from the reactive variable
 * base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_Flt", menuName = "Asset Variable/Reactive/Float")]
    public class DORROLIXReactiveFloat : DORROLIXReactiveVariable<float>
    {
    }
}
