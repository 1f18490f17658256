/*
 * Creatable asset holding a read-only float value that is set in the inspector.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_Flt", menuName = "Asset Variable/Non Reactive/Float")]
    public class DORROLIXReadOnlyFloat : DORROLIXReadOnlyVariable<float>
    {

    }

    //------------------------------
}
