/*
 * Creatable asset holding a read-only bool that is set in the inspector.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_Bool", menuName = "Asset Variable/Non Reactive/Bool")]
    public class DORROLIXReadOnlyBool : DORROLIXReadOnlyVariable<bool>
    {
    }

}
