/*
 * Pairs a BoxCollider2D collection asset with a component that adds its object's BoxCollider2D
 * there when enabled and removes it when destroyed.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{

    //---------------
    [System.Serializable]
    [CreateAssetMenu(fileName = "Coll_{Name}_BoxCollider2D", menuName = "Asset Variable/Collections/Components/BoxCollider2D")]
    public class DORROLIXBoxCollider2DCollection : DORROLIXScriptableCollection<BoxCollider2D>
    {
    }


    [System.Serializable]
    [RequireComponent( typeof( BoxCollider2D ) )]
    public class DORROLIXBoxCollider2DItem : DORROLIXItemBase<BoxCollider2D,DORROLIXBoxCollider2DCollection>
    {
    }

}
