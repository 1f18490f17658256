// Stand-in for the Unity engine (a host program, not rebuilt): objects, components and their
// lifetime messages, with only the members src/ calls. Engine.cs drives them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; == and bool treat a destroyed object as null.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] private string m_name = string.Empty;

        public virtual string name { get => m_name; set => m_name = value; }

        public static bool operator ==(Object a_left, Object a_right)
        {
            bool l_leftNull = IsNull(a_left);
            bool l_rightNull = IsNull(a_right);
            if (l_leftNull || l_rightNull)
            {
                return l_leftNull && l_rightNull;
            }
            return ReferenceEquals(a_left, a_right);
        }

        public static bool operator !=(Object a_left, Object a_right) => !(a_left == a_right);

        public static implicit operator bool(Object a_object) => !IsNull(a_object);

        public override bool Equals(object a_other) => a_other is Object l_other ? this == l_other : a_other == null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().Name + ")";

        private static bool IsNull(Object a_object) => ReferenceEquals(a_object, null) || a_object.m_destroyed;

        public static T Instantiate<T>(T a_original) where T : Object => (T)Engine.Clone(a_original, null, null);

        public static T Instantiate<T>(T a_original, Vector3 a_position, Quaternion a_rotation) where T : Object
        {
            return (T)Engine.Clone(a_original, a_position, a_rotation);
        }

        /// <summary>
        /// Takes effect at the end of the frame: OnDisable, then OnDestroy.
        /// </summary>
        public static void Destroy(Object a_object) => Engine.Destroy(a_object);
    }

    /// <summary>
    /// An asset; CreateInstance runs its Awake and OnEnable.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type a_type)
        {
            if (a_type.IsAbstract)
            {
                Debug.LogError("Instance of " + a_type.Name + " couldn't be created because it is abstract.");
                return null;
            }
            var l_instance = (ScriptableObject)Engine.CreateRaw(a_type);
            l_instance.name = string.Empty;
            Engine.FillDefaults(l_instance, 0);
            Engine.Send(l_instance, "Awake");
            Engine.Send(l_instance, "OnEnable");
            return l_instance;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;
        [NonSerialized] internal bool m_awoken;
        [NonSerialized] internal bool m_started;
        [NonSerialized] internal bool m_enabledState;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;
        public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                m_Enabled = value;
                Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// A scene object: a Transform first, then its other components in the order added.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal bool m_activeSelf = true;

        /// <summary>
        /// Any int is stored as it is, unlike Unity, whose layer setter accepts only 0 to 31 and
        /// logs an error for other values.
        /// </summary>
        public int layer;

        public GameObject(string a_name)
        {
            name = a_name;
            Engine.Register(this);
            Engine.Attach(this, Engine.CreateRaw(typeof(Transform)) as Component);
        }

        internal GameObject(string a_name, bool a_bare)
        {
            name = a_name;
            Engine.Register(this);
        }

        public Transform transform => (Transform)m_components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => !m_destroyed && m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds the [RequireComponent] types first; on an active object Awake and OnEnable run at once.
        /// </summary>
        public Component AddComponent(Type a_type)
        {
            // No [DisallowMultipleComponent] check is made here, so a second component of such a
            // type is still added; Unity refuses to add it and logs an error.
            foreach (RequireComponent l_require in a_type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type l_required in l_require.Types)
                {
                    if (l_required != null && !l_required.IsAbstract && GetComponent(l_required) == null)
                    {
                        AddComponent(l_required);
                    }
                }
            }
            if (typeof(Transform).IsAssignableFrom(a_type))
            {
                return a_type.IsInstanceOfType(transform) ? transform : Engine.ReplaceTransform(this, a_type);
            }
            var l_component = (Component)Engine.CreateRaw(a_type);
            Engine.FillDefaults(l_component, 0);
            Engine.Attach(this, l_component);
            if (activeInHierarchy)
            {
                Engine.Refresh(l_component);
            }
            return l_component;
        }

        public T GetComponent<T>()
        {
            foreach (Component l_component in m_components)
            {
                if (l_component is T l_found)
                {
                    return l_found;
                }
            }
            return default;
        }

        public Component GetComponent(Type a_type)
        {
            foreach (Component l_component in m_components)
            {
                if (a_type.IsInstanceOfType(l_component))
                {
                    return l_component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var l_found = new List<T>();
            foreach (Component l_component in m_components)
            {
                if (l_component is T l_item)
                {
                    l_found.Add(l_item);
                }
            }
            return l_found.ToArray();
        }

        /// <summary>
        /// The state changes before the messages go out, so a nested call to the same state does nothing.
        /// </summary>
        public void SetActive(bool a_value)
        {
            if (m_activeSelf == a_value)
            {
                return;
            }
            bool l_was = activeInHierarchy;
            m_activeSelf = a_value;
            if (l_was != activeInHierarchy)
            {
                Engine.RefreshHierarchy(this);
            }
        }
    }
}
