/*
 * Specializes the generic pool for GameObject prefabs and adds variants whose Spawn takes one to
 * five arguments. New instances are parented under an optional transform, given a poolable
 * component that reports disable and destroy back to the pool, and then deactivated, which is what
 * stores them. Spawn pops a stored instance and activates it. The argument variants first hand the
 * still-inactive instance to an abstract setup method.
 */
using UnityEngine;

namespace DORROLIX.Reactive.Pooling
{
    [System.Serializable]
    public class DORROLIXGameObjectPool : DORROLIXPool<GameObject>, IPool<GameObject>
    {
        private Transform m_parent;

        protected override void SetObserverComponent(GameObject a_object)
        {
            var poolable = a_object.gameObject.AddComponent<DORROLIXPooleableGameObject>();
            // Grab runs when the instance is disabled and stores it again, and RemoveFromItems
            // runs when it is destroyed. The returned handle goes into m_subscriptions, so
            // disposing the pool clears both callbacks.
            poolable.Construct(a_object, Grab, RemoveFromItems).AddTo(m_subscriptions);
        }

        protected override void SetParent(GameObject a_object)
        {
            if (m_parent != null)
            {
                // Passing true keeps the instance's world position when it is reparented.
                a_object.transform.SetParent(m_parent, true);
            }
        }

        protected override void DeactivateObject(GameObject a_object)
        {
            // An instance cloned from an inactive prefab starts inactive, so SetActive(false)
            // alone would raise no OnDisable, Grab would not run and the new instance would never
            // be stored. Activating it first guarantees the state change.
            if (!a_object.activeSelf)
            {
                a_object.SetActive(true);
                Debug.LogWarning("A GameObject prefab was given to the pool deactivated, pass it active is more optimal!");
            }
            a_object.SetActive(false);
        }

        protected override void UnderTransform(Transform a_transform)
        {
            // The builder sets this before the initial instances are created, so those instances
            // are parented too.
            m_parent = a_transform;
        }

        public override GameObject Spawn()
        {
            var instance = ObtainInstance();
            // The active instance is no longer in the stored list and goes back there the next
            // time it is disabled.
            instance.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXGameObjectPool<T> : DORROLIXGameObjectPool, IPool<GameObject, T>
    {
        protected abstract void Spawn(GameObject a_instance, T a_arg0);

        public GameObject Spawn(T a_arg0)
        {
            var instance = ObtainInstance();
            // Setup runs while the object is still inactive, so its OnEnable already sees the
            // arguments applied.
            Spawn(instance, a_arg0);
            instance.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXGameObjectPool<T, K> : DORROLIXGameObjectPool, IPool<GameObject, T, K>
    {
        protected abstract void Spawn(GameObject a_instance, T a_arg0, K a_arg1);

        public GameObject Spawn(T a_arg0, K a_arg1)
        {
            var instance = ObtainInstance();
            Spawn(instance, a_arg0, a_arg1);
            instance.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXGameObjectPool<T, K, U> : DORROLIXGameObjectPool, IPool<GameObject, T, K, U>
    {
        protected abstract void Spawn(GameObject a_instance, T a_arg0, K a_arg1, U a_arg2);

        public GameObject Spawn(T a_arg0, K a_arg1, U a_arg2)
        {
            var instance = ObtainInstance();
            Spawn(instance, a_arg0, a_arg1, a_arg2);
            instance.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXGameObjectPool<T, K, U, V> : DORROLIXGameObjectPool, IPool<GameObject, T, K, U, V>
    {
        protected abstract void Spawn(GameObject a_instance, T a_arg0, K a_arg1, U a_arg2, V a_arg3);

        public GameObject Spawn(T a_arg0, K a_arg1, U a_arg2, V a_arg3)
        {
            var instance = ObtainInstance();
            Spawn(instance, a_arg0, a_arg1, a_arg2, a_arg3);
            instance.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXGameObjectPool<T, K, U, V, W> : DORROLIXGameObjectPool, IPool<GameObject, T, K, U, V, W>
    {
        protected abstract void Spawn(GameObject a_instance, T a_arg0, K a_arg1, U a_arg2, V a_arg3, W a_arg4);

        public GameObject Spawn(T a_arg0, K a_arg1, U a_arg2, V a_arg3, W a_arg4)
        {
            var instance = ObtainInstance();
            Spawn(instance, a_arg0, a_arg1, a_arg2, a_arg3, a_arg4);
            instance.SetActive(true);
            return instance;
        }
    }
}
