/*
 * Pairs a Collider2D collection asset with a component that adds its object's Collider2D to that
 * collection on enable and removes it on destroy.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "Coll_{Name}_Collider2D", menuName = "Asset Variable/Collections/Components/Collider2D")]
    public class DORROLIXCollider2DCollection : DORROLIXScriptableCollection<Collider2D>
    {
    }

    [System.Serializable]
    [RequireComponent(typeof(Collider2D))]
    public class DORROLIXCollider2DItem : DORROLIXItemBase<Collider2D, DORROLIXCollider2DCollection>
    {

    }
}
