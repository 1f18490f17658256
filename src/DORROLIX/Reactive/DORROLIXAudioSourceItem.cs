/*
 * Puts this object's AudioSource into an AudioSource collection asset when enabled.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [RequireComponent(typeof(AudioSource))]
    public class DORROLIXAudioSourceItem : DORROLIXItemBase<AudioSource, DORROLIXAudioSourceCollection>
    {

    }
}
