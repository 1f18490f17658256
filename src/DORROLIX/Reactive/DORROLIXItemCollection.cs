/*
 * Creatable collection asset that gathers the DORROLIXItem components registered by enabled items.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu( fileName = "Coll_{Name}_Itm", menuName = "Asset Variable/Collections/Items")]
    public class DORROLIXItemCollection : DORROLIXScriptableCollection<DORROLIXItem>
    {

    }
}
