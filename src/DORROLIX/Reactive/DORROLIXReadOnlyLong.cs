/*
 * Creatable asset holding a read-only long set in the inspector.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_Long", menuName = "Asset Variable/Non Reactive/Long")]
    public class DORROLIXReadOnlyLong : DORROLIXReadOnlyVariable<long>
    {
    }
}
