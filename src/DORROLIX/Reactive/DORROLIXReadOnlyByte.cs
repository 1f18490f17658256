/*
 * Creatable asset holding a read-only byte that is set in the inspector.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_Byte", menuName = "Asset Variable/Non Reactive/Byte")]
    public class DORROLIXReadOnlyByte : DORROLIXReadOnlyVariable<byte>
    {

    }
}
