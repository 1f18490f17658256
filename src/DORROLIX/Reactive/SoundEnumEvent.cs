/*
 * Event asset carrying SoundEnum, created from the Asset Variable/Event/SoundEnum menu.
 */
using DORROLIX.Reactive;
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "Asset Variable/Event/SoundEnum", fileName = "E_{name}_SoundEnum")]
    public class SoundEnumEvent : DORROLIXGameEvent<SoundEnum>
    {
    }
}
