/*
 * Creatable event assets that carry an AudioClip, Collider2D or GameObject payload. Each is an
 * empty concrete class that inherits its raise and subscribe behaviour from the abstract generic
 * event base, which cannot itself be created as an asset.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_AClip", menuName = "Asset Variable/Event/AudioClip")]
    public class AudioClipEvent : DORROLIXGameEvent<AudioClip>
    {
    }

    //----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_Collider2D", menuName = "Asset Variable/Event/Collider2D")]
    public class Collider2DEvent : DORROLIXGameEvent<Collider2D>
    {
    }

    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}_GameObj", menuName = "Asset Variable/Event/GameObject")]
    public class GameObjectEvent : DORROLIXGameEvent<GameObject>
    {
    }

}
