/*
 * Creatable asset holding a read-only double that is set in the inspector.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_Double", menuName = "Asset Variable/Non Reactive/Double")]
    public class DORROLIXReadOnlyDouble : DORROLIXReadOnlyVariable<double>
    {
    }
}
