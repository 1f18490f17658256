/*
 * Pairs a Rigidbody2D collection asset with a component that adds its object's Rigidbody2D when
 * enabled. It removes it when destroyed, and also when disabled under RemoveOnDisable.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{

    //-------------------
    [System.Serializable]
    [CreateAssetMenu(fileName = "Coll_{Name}_Rigidbody2D", menuName = "Asset Variable/Collections/Components/Rigidbody2D")]
    public class DORROLIXRigidbody2DCollection : DORROLIXScriptableCollection<Rigidbody2D>
    {

    }


    [System.Serializable]
    [RequireComponent( typeof( Rigidbody2D) )]
    public class DORROLIXRigidbody2DItem : DORROLIXItemBase<Rigidbody2D,DORROLIXRigidbody2DCollection>
    {
        
    }


    //-------------------
}
