/*
 * Creatable observable AudioClip asset; its value and subscriptions come from the reactive
 * variable base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_AClip", menuName = "Asset Variable/Reactive/AudioClip")]
    public class DORROLIXReactiveAudioClip : DORROLIXReactiveVariable<AudioClip>
    {
    }
}
