/*
 * Base object pool that keeps idle instances in a list used as a stack. ObtainInstance creates
 * m_expandBy new clones when the list is empty and then pops the last one. Clones enter the list
 * only through Grab, which subclasses tie to the instance being disabled, so the deactivate hook
 * is what actually stores a fresh clone. The nested Setter builder creates a pool: it takes the
 * prototype or Resources path, parent, initial size and expansion step, and Create applies them in
 * that order.
 */
using System;
using System.Collections.Generic;
using DORROLIX.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace DORROLIX.Reactive.Pooling
{
    [Serializable]
    public abstract class DORROLIXPool<TObject> : IPool<TObject>, IDisposable 
    where TObject : Object
    {
        /// <summary>
        /// Create replaces this default with a value of at least 1.
        /// </summary>
        private int m_expandBy = 1; // the length object to expand the pool when it is zero.
        private readonly List<TObject> m_objects = new List<TObject>();
        /// <summary>
        /// Holds the handles that the poolable components return, so Dispose can clear all their
        /// callbacks at once.
        /// </summary>
        protected readonly DORROLIXDisposableSet m_subscriptions = new DORROLIXDisposableSet();
        private TObject m_prototype;
        /// <summary>
        /// Counts idle instances only, because spawned instances are not in the list.
        /// </summary>
        public int Stored => m_objects.Count;
        /// <summary>
        /// Incremented for each clone, including the initial fill, and never lowered when instances
        /// are destroyed.
        /// </summary>
        public long Created { get; private set; }
        
        protected abstract void SetParent(TObject a_object);
        protected abstract void SetObserverComponent(TObject a_object);
        protected abstract void DeactivateObject(TObject a_object);
        protected abstract void UnderTransform(Transform a_transform);
        
        public abstract TObject Spawn();

        #region Object Factory Methods
        
        protected TObject ObtainInstance()
        {
            // Example: with m_expandBy set to 3 and nothing stored, three clones are made and
            // stored, one is popped, and Stored is 2.
            if (m_objects.Count == 0) Expand(m_expandBy);

            return Pop();
        }

        private void Expand(int a_length)
        {
            for (int i = 0; i < a_length; i++)
                Instantiate();
        }

        private void Instantiate()
        {
            // The hooks run in a fixed order: parent first, then the observer, then deactivation,
            // because deactivating is what fires the observer's disable callback and stores the
            // clone.
            var instance = Object.Instantiate(m_prototype);

            // Put it under anchored Transform
            SetParent(instance);

            // Set observer component to grab sceneObject when being OnDisable/Destroyed
            SetObserverComponent(instance);

            // Disable it to grab from pool
            DeactivateObject(instance);

            // perform some operations after the creation.
            OnCreated(instance);

            // count Created.
            Created++;
        }
        
        private TObject Pop()
        {
            // Taking from the end makes reuse last-in first-out and avoids shifting the list.
            var instance = m_objects[m_objects.Count - 1];
            m_objects.RemoveAt(m_objects.Count - 1);

            return instance;
        }

        protected void Grab(TObject a_component)
        {
            m_objects.Add(a_component);
            OnDisable(a_component);
        }

        protected void RemoveFromItems(TObject a_object)
        {
            // Only idle instances are in the list, so destroying a spawned instance changes
            // nothing here.
            if (m_objects.Contains(a_object))
                m_objects.Remove(a_object);
        }
        
        #endregion

        private void WithLength(int a_size)
        {
            // A size of 0 creates nothing, and the first Spawn then expands the pool.
            Expand(a_size);
        }

        protected virtual void OnCreated(TObject a_instance)
        {
        }

        protected virtual void OnDisable(TObject a_instance)
        {
        }
        
        /// <summary>
        /// TPool must have a parameterless constructor because Create builds it with new.
        /// </summary>
        public static IMonoPoolSetter<TObject, TPool> Instantiate<TPool>(TObject a_prefab)
            where TPool : DORROLIXPool<TObject>, new()
        {
            return new Setter<TObject, TPool>(a_prefab);
        }

        public static IMonoPoolSetter<TObject, TPool> Instantiate<TPool>(string a_resourcesPath)
            where TPool : DORROLIXPool<TObject>, new()
        {
            return new Setter<TObject, TPool>(a_resourcesPath);
        }
        
        /// <summary>
        /// Only the subscription set is disposed here, and created instances are not destroyed.
        /// </summary>
        public virtual void Dispose() => m_subscriptions.Dispose();

        protected class Setter<T1, TPool> : IMonoPoolSetter<T1, TPool>
        where T1 : Object
        where TPool : DORROLIXPool<T1>, new()
        {
            private int m_size;
            private int m_expandBy;
            private Transform m_parent;
            private T1 m_prototype;

            public Setter(T1 a_prototype)
            {
                m_prototype = a_prototype;
            }

            private readonly string m_resourcesPath;
            public Setter(string a_resourcesPath)
            {
                m_resourcesPath = a_resourcesPath;
            }

            public IMonoPoolSetter<T1, TPool> WithInitSize(int a_size)
            {
                m_size = a_size;
                return this;
            }

            public IMonoPoolSetter<T1, TPool> UnderTransform(Transform a_transform)
            {
                m_parent = a_transform;
                return this;
            }

            public IMonoPoolSetter<T1, TPool> UnderNewTransform(string a_name)
            {
                m_parent = new GameObject(a_name).transform;
                return this;
            }

            public IMonoPoolSetter<T1, TPool> ExpandBy(int a_size)
            {
                m_expandBy = a_size;
                return this;
            }

            public TPool Create()
            {
                if (!string.IsNullOrEmpty(m_resourcesPath))
                {
                    // When the Setter is built from a path, the prototype is loaded here at Create
                    // time.
                    m_prototype = Resources.Load<T1>(m_resourcesPath);
                }
                
                var instance = new TPool {m_prototype = this.m_prototype};
                
                instance.UnderTransform(m_parent);
                // The parent is set before the initial fill so those instances are parented too.
                // The step is clamped afterward, so 0 or -2 becomes 1.
                instance.WithLength(m_size);

                instance.m_expandBy = Math.Max(1, m_expandBy);
                
                return instance;
            }
        }
    }
}
