/*
 * Creatable asset holding a read-only string that is set in the inspector.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_Str", menuName = "Asset Variable/Non Reactive/String")]
    public class DORROLIXReadOnlyString : DORROLIXReadOnlyVariable<string>
    {

    }
}
