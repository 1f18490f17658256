/*
 * Creatable collection asset that gathers the Transform components registered by transform item
 * components.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "Coll_{Name}_Transform", menuName = "Asset Variable/Collections/Components/Transform")]
    public class DORROLIXTransformCollection : DORROLIXScriptableCollection<Transform>
    {

    }
}
