/*
 * Creatable read-only assets holding a GameObject or any UnityEngine.Object. Each is set in the
 * inspector and read through Value or the implicit conversion.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_GO", menuName = "Asset Variable/Non Reactive/GameObject")]
    public class DORROLIXReadOnlyGameObject : DORROLIXReadOnlyVariable<GameObject>
    {
    }

    //----------------

    [CreateAssetMenu(fileName = "K_{name}_UnityObj", menuName = "Asset Variable/Non Reactive/Unity Object")]
    public class DORROLIXReadOnlyUnityObject : DORROLIXReadOnlyVariable<Object>
    {
    }
}
