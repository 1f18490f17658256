/*
 * Event asset carrying MusicEnum, created from the Asset Variable/Event/MusicEnum menu.
 */
using DORROLIX.Reactive;
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "Asset Variable/Event/MusicEnum", fileName = "E_{name}_MusicEnum")]
    public class MusicEnumEvent : DORROLIXGameEvent<MusicEnum>
    {
    }
}
