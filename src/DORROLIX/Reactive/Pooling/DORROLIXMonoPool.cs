/*
 * Specializes the generic pool for prefabs that are components and adds variants whose Spawn takes
 * one to five arguments. Instances are parented under an optional transform, given a
 * DORROLIXPoolableComponent that reports disable and destroy back to the pool, and then
 * deactivated, which is what stores them. Spawn pops a stored instance and activates its
 * GameObject. The argument variants first pass the still-inactive instance to an abstract setup
 * method, so a subclass configures it before it wakes.
 */
using UnityEngine;

namespace DORROLIX.Reactive.Pooling
{
    [System.Serializable]
    public abstract class DORROLIXMonoPool<TPrefab> : DORROLIXPool<TPrefab>
        where TPrefab : Component
    {
        /// <summary>
        /// When this is null, SetParent does nothing and instances stay at the scene root;
        /// otherwise they are reparented with their world position kept.
        /// </summary>
        private Transform m_parent;

        protected override void SetParent(TPrefab a_object)
        {
            if (m_parent != null)
            {
                a_object.transform.SetParent(m_parent, true);
            }
        }

        protected override void SetObserverComponent(TPrefab a_object)
        {
            var poolable = a_object.gameObject.AddComponent<DORROLIXPoolableComponent>();
            // The poolable component works in terms of Component, so the two wrappers below cast
            // back to TPrefab. Disabling stores the instance through Grab and destroying drops it
            // through InternalRemove. The handle kept in m_subscriptions lets Dispose clear both
            // callbacks.
            poolable.Construct(a_object, InternalGrab, InternalRemove).AddTo(m_subscriptions);
        }

        private void InternalGrab(Component a_component)
        {
            // The cast always succeeds here, because the component passes back the same instance
            // it was constructed with.
            Grab((TPrefab)a_component);
        }

        private void InternalRemove(Component a_component)
        {
            RemoveFromItems((TPrefab)a_component);
        }

        protected override void DeactivateObject(TPrefab a_object)
        {
            // A clone of an inactive prefab starts inactive, so deactivating it would raise no
            // OnDisable and Grab would never store it. Turning it on first forces the disable.
            if (!a_object.gameObject.activeSelf)
            {
                a_object.gameObject.SetActive(true);
                Debug.LogWarning("A GameObject prefab was given to the pool deactivated, pass it active is more optimal!");
            }
            a_object.gameObject.SetActive(false);
        }

        protected override void UnderTransform(Transform a_transform)
        {
            m_parent = a_transform;
        }

        public override TPrefab Spawn()
        {
            var instance = ObtainInstance();
            // Once active, the instance is out of the stored list until its GameObject is disabled
            // again.
            instance.gameObject.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXMonoPool<TPrefab, TArg0> : DORROLIXMonoPool<TPrefab>, IPool<TPrefab, TArg0>
        where TPrefab : Component
    {
        protected abstract void Spawn(TPrefab a_instance, TArg0 a_arg0);

        public TPrefab Spawn(TArg0 a_arg0)
        {
            var instance = ObtainInstance();
            // This runs while the instance is inactive, so values set here are in place when the
            // object's OnEnable runs.
            Spawn(instance, a_arg0);
            instance.gameObject.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXMonoPool<TPrefab, TArg0, TArg1> : DORROLIXMonoPool<TPrefab>, IPool<TPrefab, TArg0, TArg1>
        where TPrefab : Component
    {
        protected abstract void Spawn(TPrefab a_instance, TArg0 a_arg0, TArg1 a_arg1);

        public TPrefab Spawn(TArg0 a_arg0, TArg1 a_arg1)
        {
            var instance = ObtainInstance();
            Spawn(instance, a_arg0, a_arg1);
            instance.gameObject.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXMonoPool<TPrefab, TArg0, TArg1, TArg2> : DORROLIXMonoPool<TPrefab>, IPool<TPrefab, TArg0, TArg1, TArg2>
        where TPrefab : Component
    {
        protected abstract void Spawn(TPrefab a_instance, TArg0 a_arg0, TArg1 a_arg1, TArg2 a_arg2);

        public TPrefab Spawn(TArg0 a_arg0, TArg1 a_arg1, TArg2 a_arg2)
        {
            var instance = ObtainInstance();
            Spawn(instance, a_arg0, a_arg1, a_arg2);
            instance.gameObject.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXMonoPool<TPrefab, TArg0, TArg1, TArg2, TArg3> : DORROLIXMonoPool<TPrefab>, IPool<TPrefab, TArg0, TArg1, TArg2, TArg3>
        where TPrefab : Component
    {
        protected abstract void Spawn(TPrefab a_instance, TArg0 a_arg0, TArg1 a_arg1, TArg2 a_arg2, TArg3 a_arg3);

        public TPrefab Spawn(TArg0 a_arg0, TArg1 a_arg1, TArg2 a_arg2, TArg3 a_arg3)
        {
            var instance = ObtainInstance();
            Spawn(instance, a_arg0, a_arg1, a_arg2, a_arg3);
            instance.gameObject.SetActive(true);
            return instance;
        }
    }

    [System.Serializable]
    public abstract class DORROLIXMonoPool<TPrefab, TArg0, TArg1, TArg2, TArg3, TArg4> : DORROLIXMonoPool<TPrefab>, IPool<TPrefab, TArg0, TArg1, TArg2, TArg3, TArg4>
        where TPrefab : Component
    {
        protected abstract void Spawn(TPrefab a_instance, TArg0 a_arg0, TArg1 a_arg1, TArg2 a_arg2, TArg3 a_arg3, TArg4 a_arg4);

        public TPrefab Spawn(TArg0 a_arg0, TArg1 a_arg1, TArg2 a_arg2, TArg3 a_arg3, TArg4 a_arg4)
        {
            var instance = ObtainInstance();
            Spawn(instance, a_arg0, a_arg1, a_arg2, a_arg3, a_arg4);
            instance.gameObject.SetActive(true);
            return instance;
        }
    }
}
