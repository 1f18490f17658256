/*
 * Component that links a pooled object's lifecycle to its pool. Construct stores the item and two
 * callbacks and returns itself as the handle. OnDisable passes the item to the first callback and
 * OnDestroy passes it to the second, and Dispose clears both so later events do nothing. A change
 * of active scene deactivates the object, which through OnDisable hands it to the disable
 * callback. The anchor only keeps a serialized reference to an object.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace DORROLIX.Reactive.Pooling
{
    [DisallowMultipleComponent]
    public class DORROLIXPoolableItem<TPrefab> : MonoBehaviour, IDisposable
    {
        private TPrefab m_item;
        private Action<TPrefab> m_onDisable_dlg;
        private Action<TPrefab> m_onComplete_dlg;
        
        public IDisposable Construct(TPrefab a_item, Action<TPrefab> a_onDisable_dlg, Action<TPrefab> a_onComplete_dlg)
        {
            m_item = a_item;
            m_onDisable_dlg = a_onDisable_dlg;
            m_onComplete_dlg = a_onComplete_dlg;
            
            return this;
        }

        private void Awake()
        {
            // The handler is subscribed in Awake and removed in OnDestroy, so the static event
            // holds no handler for a destroyed component.
            SceneManager.activeSceneChanged += ActiveSceneChanged;
        }

        private void OnDisable()
        {
            m_onDisable_dlg?.Invoke(m_item);
        }

        public void Dispose()
        {
            m_onDisable_dlg = null;
            m_onComplete_dlg = null;
        }

        private void OnDestroy()
        {
            SceneManager.activeSceneChanged -= ActiveSceneChanged;
            m_onComplete_dlg?.Invoke(m_item);
        }

        private void ActiveSceneChanged(Scene a_scene0, Scene a_scene1)
        {
            gameObject.SetActive(false);
        }
    }

    [DisallowMultipleComponent]
    public class DORROLIXPoolableComponent : DORROLIXPoolableItem<Component>
    {
        
    }

    [DisallowMultipleComponent]
    public class DORROLIXPooleableGameObject : DORROLIXPoolableItem<GameObject>
    {
        
    }

    public class DORROLIXPoolMemoryAnchor : MonoBehaviour
    {
        [SerializeField] private Object m_object;

        public void Construct(Object a_object)
        {
            m_object = a_object;
        }

        public override string ToString() => m_object != null 
            ? string.Empty
            : string.Empty;
    }
}
