/*
 * Creatable observable byte asset; its value and subscriptions come from the reactive base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_Byte", menuName = "Asset Variable/Reactive/Byte")]
    public class DORROLIXReactiveByte : DORROLIXReactiveVariable<byte>
    {
    }
}
