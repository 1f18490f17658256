/*
 * Creatable observable double asset; its value and subscriptions come from the reactive variable
 * base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{

    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_Dbl", menuName = "Asset Variable/Reactive/Double")]
    public class DORROLIXReactiveDouble : DORROLIXReactiveVariable<double>
    {

    }
}
