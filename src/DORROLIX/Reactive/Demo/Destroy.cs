/*
 * Destroys its own GameObject when called, including from the component's context menu.
 */
using UnityEngine;

namespace DORROLIX.Reactive.Demo
{
    public class Destroy : MonoBehaviour
    {
        [ContextMenu("Destroy")]
        public void DestroyGameObject()
        {
            Object.Destroy(gameObject);
        }
    }
}
