/*
 * Defines a project asset that holds a shared list of AudioSource components, without duplicates,
 * at runtime.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "Coll_{Name}_AudioSource", menuName = "Asset Variable/Collections/Components/Audio Source")]
    public class DORROLIXAudioSourceCollection : DORROLIXScriptableCollection<AudioSource>
    {

    }
}
