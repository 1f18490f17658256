/*
 * Creatable event assets for Vector2, Vector2Int, Vector3 and Vector3Int payloads. Each closes the
 * abstract generic event base over one vector type so that it can exist as an asset. A raise on
 * one asset reaches only the subscribers of that asset, because every instance owns its own
 * subject.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_V2", menuName = "Asset Variable/Event/Vector2")]
    public class Vector2Event : DORROLIXGameEvent<Vector2>
    {

    }

    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_V2Int", menuName = "Asset Variable/Event/Vector2Int")]
    public class Vector2IntEvent : DORROLIXGameEvent<Vector2Int>
    {

    }

    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_V3", menuName = "Asset Variable/Event/Vector3")]
    public class Vector3Event : DORROLIXGameEvent<Vector3>
    {

    }

    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_V3Int", menuName = "Asset Variable/Event/Vector3 Int")]
    public class Vector3IntEvent : DORROLIXGameEvent<Vector3Int>
    {

    }
}
