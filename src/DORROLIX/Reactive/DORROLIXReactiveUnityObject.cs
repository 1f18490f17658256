/*
 * Creatable reactive assets holding a GameObject or any UnityEngine.Object. Each gets its
 * observable value, its constraints and its subscriptions from the reactive variable base.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_Gobj", menuName = "Asset Variable/Reactive/GameObject")]
    public class DORROLIXReactiveGameObject : DORROLIXReactiveVariable<GameObject>
    {
    }
    
    //-----------------

    [System.Serializable]
    [CreateAssetMenu(fileName = "R_{name}_Uobj", menuName = "Asset Variable/Reactive/Unity Object")]
    public class DORROLIXReactiveUnityObject : DORROLIXReactiveVariable<Object>
    {
    }
}
