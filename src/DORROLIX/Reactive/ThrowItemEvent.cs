/*
 * Event asset carrying ThrowItem, created from the Asset Variable/Event/Throw Item menu.
 */
using DORROLIX.Reactive;
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "Asset Variable/Event/Throw Item", fileName = "E_{name}_ThrowItem")]
    public class ThrowItemEvent : DORROLIXGameEvent<ThrowItem>
    {
    }
}
