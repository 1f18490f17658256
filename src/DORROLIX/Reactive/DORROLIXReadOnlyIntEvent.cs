using DORROLIX.Reactive;
using UnityEngine;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// Asset-menu entry for an event asset whose payload is DORROLIXReadOnlyInt.
    /// </summary>
    [System.Serializable]
    [CreateAssetMenu(menuName = "Asset Variable/Event/DORROLIXReadOnlyInt", fileName = "E_{name}_DORROLIXReadOnlyInt")]
    public class DORROLIXReadOnlyIntEvent : DORROLIXGameEvent<DORROLIXReadOnlyInt>
    {
    }
}
