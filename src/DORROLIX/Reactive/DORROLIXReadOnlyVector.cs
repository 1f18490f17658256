/*
 * Creatable read-only assets for Vector2, Vector2Int, Vector3 and Vector3Int. Each closes the
 * generic read-only variable over one vector type. The value is set in the inspector and read
 * through Value or the implicit conversion to that vector.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_V2", menuName = "Asset Variable/Non Reactive/Vector2")]
    public class DORROLIXReadOnlyVector2 : DORROLIXReadOnlyVariable<Vector2>
    {

    }

    //--------------------------

    [CreateAssetMenu(fileName = "K_{name}_V2Int", menuName = "Asset Variable/Non Reactive/Vector2Int")]
    public class DORROLIXReadOnlyVector2Int : DORROLIXReadOnlyVariable<Vector2Int>
    {

    }

    //--------------------------

    [CreateAssetMenu(fileName = "K_{name}_V3", menuName = "Asset Variable/Non Reactive/Vector3")]
    public class DORROLIXReadOnlyVector3 : DORROLIXReadOnlyVariable<Vector3>
    {

    }

    //--------------------------

    [CreateAssetMenu(fileName = "K_{name}_V3Int", menuName = "Asset Variable/Non Reactive/Vector3Int")]
    public class DORROLIXReadOnlyVector3Int : DORROLIXReadOnlyVariable<Vector3Int>
    {
    }

}
