/*
 * Creatable asset holding a read-only int set in the inspector.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_Int", menuName = "Asset Variable/Non Reactive/Int")]
    public class DORROLIXReadOnlyInt : DORROLIXReadOnlyVariable<int>
    {

    }
}
