// Stand-in for the Unity engine (a host program, not rebuilt): transforms in the 2D plane, rotating
// about z only; children follow their parent's position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Vector3 m_position;
        [NonSerialized] internal float m_angle;
        [NonSerialized] internal Vector3 m_localScale = Vector3.one;
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();

        public Transform parent => m_parent;

        public Vector3 position
        {
            get => m_position;
            set
            {
                Vector3 l_offset = value - m_position;
                m_position = value;
                // Only position is passed on: turning a parent leaves its children unmoved and
                // unturned, unlike Unity, where children rotate with their parent.
                foreach (Transform l_child in m_children)
                {
                    l_child.position += l_offset;
                }
            }
        }

        /// <summary>
        /// This has a setter only and keeps only z, while Unity's eulerAngles can also be read and
        /// keeps x and y.
        /// </summary>
        public Vector3 eulerAngles
        {
            set => m_angle = value.z;
        }

        public Quaternion rotation
        {
            set => m_angle = (float)(Math.Atan2(value.z, value.w) * 360.0 / Math.PI);
        }

        /// <summary>
        /// The local y axis in world space.
        /// </summary>
        public Vector3 up
        {
            get => Turn(Vector3.up);
            set => m_angle = (float)(Math.Atan2(-value.x, value.y) * 180.0 / Math.PI);
        }

        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public void Rotate(Vector3 a_eulers) => m_angle += a_eulers.z;

        /// <summary>
        /// Moves along the local axes.
        /// </summary>
        public void Translate(Vector3 a_translation) => position += Turn(a_translation);

        public void SetParent(Transform a_parent) => SetParent(a_parent, true);

        /// <summary>
        /// Keeps the world position when a_worldPositionStays, else keeps the offset from the parent.
        /// </summary>
        public void SetParent(Transform a_parent, bool a_worldPositionStays)
        {
            bool l_was = gameObject.activeInHierarchy;
            Vector3 l_local = m_parent == null ? m_position : m_position - m_parent.m_position;
            Link(a_parent);
            if (!a_worldPositionStays)
            {
                position = a_parent == null ? l_local : a_parent.m_position + l_local;
            }
            if (l_was != gameObject.activeInHierarchy)
            {
                Engine.RefreshHierarchy(gameObject);
            }
        }

        internal void Link(Transform a_parent)
        {
            m_parent?.m_children.Remove(this);
            m_parent = a_parent;
            a_parent?.m_children.Add(this);
        }

        internal void CopyState(Transform a_source, Vector3 a_offset)
        {
            m_position = a_source.m_position + a_offset;
            m_angle = a_source.m_angle;
            m_localScale = a_source.m_localScale;
        }

        internal void TakeLinks(Transform a_source)
        {
            Transform l_parent = a_source.m_parent;
            a_source.Link(null);
            Link(l_parent);
            foreach (Transform l_child in a_source.m_children.ToArray())
            {
                l_child.Link(this);
            }
        }

        private Vector3 Turn(Vector3 a_vector)
        {
            double l_radians = m_angle * Math.PI / 180.0;
            float l_cos = (float)Math.Cos(l_radians);
            float l_sin = (float)Math.Sin(l_radians);
            return new Vector3(a_vector.x * l_cos - a_vector.y * l_sin, a_vector.x * l_sin + a_vector.y * l_cos, a_vector.z);
        }
    }

    /// <summary>
    /// A UI element's transform; a host sets m_rect and m_anchoredPosition through the inspector.
    /// </summary>
    public class RectTransform : Transform
    {
        [SerializeField] private Rect m_rect;
        [SerializeField] private Vector2 m_anchoredPosition;

        public Rect rect => m_rect;
        public Vector2 anchoredPosition => m_anchoredPosition;
    }
}
