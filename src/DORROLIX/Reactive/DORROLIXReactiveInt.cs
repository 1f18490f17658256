/*
 * Creatable observable int asset; its value and subscriptions come from the reactive base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{

    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_Int", menuName = "Asset Variable/Reactive/Int")]
    public class DORROLIXReactiveInt : DORROLIXReactiveVariable<int>
    {

    }
}
