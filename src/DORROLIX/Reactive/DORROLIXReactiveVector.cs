/*
 * Creatable reactive assets for Vector2, Vector2Int, Vector3 and Vector3Int. Each is an empty
 * concrete subclass, needed because the generic reactive variable base is abstract and cannot be
 * created as an asset. All behaviour, including Value, ForceValueAndNotify and subscriptions,
 * comes from that base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{

    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_V2", menuName = "Asset Variable/Reactive/Vector2")]
    public class DORROLIXReactiveVector2 : DORROLIXReactiveVariable<Vector2>
    {

    }

    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_V2Int", menuName = "Asset Variable/Reactive/Vector2Int")]
    public class DORROLIXReactiveVector2Int : DORROLIXReactiveVariable<Vector2Int>
    {

    }

    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_V3", menuName = "Asset Variable/Reactive/Vector3")]
    public class DORROLIXReactiveVector3 : DORROLIXReactiveVariable<Vector3>
    {

    }

    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_V3Int", menuName = "Asset Variable/Reactive/Vector3Int")]
    public class DORROLIXReactiveVector3Int : DORROLIXReactiveVariable<Vector3Int>
    {

    }
}
