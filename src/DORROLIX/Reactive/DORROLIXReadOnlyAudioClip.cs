/*
 * Creatable asset holding a read-only AudioClip that is set in the inspector.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [CreateAssetMenu(fileName = "K_{name}_AClip", menuName = "Asset Variable/Non Reactive/AudioClip")]
    public class DORROLIXReadOnlyAudioClip : DORROLIXReadOnlyVariable<AudioClip>
    {
    }
}
