// Stand-in for the Unity engine (a host program, not rebuilt): axis-aligned 2D boxes, the two
// queries src/ makes and trigger enter messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// A box of size at its object, scaled by it, never rotated.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_size = new Vector2(1.0f, 1.0f);
        [SerializeField] private bool m_isTrigger;

        public Vector2 size { get => m_size; set => m_size = value; }
        public bool isTrigger { get => m_isTrigger; set => m_isTrigger = value; }

        internal Vector2 Min => Centre - Half;
        internal Vector2 Max => Centre + Half;

        private Vector3 Scale => transform.lossyScale;
        private Vector2 Centre => transform.position;
        /// <summary>
        /// The box ignores the object's rotation and has no offset, unlike Unity's BoxCollider2D,
        /// which turns with its transform and can be offset from it.
        /// </summary>
        private Vector2 Half => new Vector2(Math.Abs(m_size.x * Scale.x), Math.Abs(m_size.y * Scale.y)) * 0.5f;

        internal float DistanceTo(Vector2 a_point)
        {
            float l_x = Math.Max(Math.Max(Min.x - a_point.x, 0.0f), a_point.x - Max.x);
            float l_y = Math.Max(Math.Max(Min.y - a_point.y, 0.0f), a_point.y - Max.y);
            return (float)Math.Sqrt(l_x * l_x + l_y * l_y);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        private static HashSet<(BoxCollider2D, BoxCollider2D)> s_touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 a_point, float a_radius, int a_layerMask)
        {
            var l_hits = new List<Collider2D>();
            foreach (BoxCollider2D l_box in Boxes(a_layerMask))
            {
                if (l_box.DistanceTo(a_point) <= a_radius)
                {
                    l_hits.Add(l_box);
                }
            }
            return l_hits.ToArray();
        }

        /// <summary>
        /// Sweeps the circle from a_origin along a_direction for a_distance; nearest hits first.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 a_origin, float a_radius, Vector2 a_direction, float a_distance, int a_layerMask)
        {
            Vector2 l_direction = a_direction.normalized;
            var l_hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D l_box in Boxes(a_layerMask))
            {
                float l_hit = Sweep(l_box, a_origin, a_radius, l_direction);
                if (l_hit <= a_distance)
                {
                    l_hits.Add(new RaycastHit2D { collider = l_box, distance = l_hit });
                }
            }
            l_hits.Sort((a_left, a_right) => a_left.distance.CompareTo(a_right.distance));
            return l_hits.ToArray();
        }

        /// <summary>
        /// Each frame, a trigger box that starts to overlap another box tells both objects.
        /// </summary>
        internal static void CheckTriggers()
        {
            List<BoxCollider2D> l_boxes = Boxes(~0);
            var l_touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var l_entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < l_boxes.Count; i++)
            {
                for (int j = i + 1; j < l_boxes.Count; j++)
                {
                    BoxCollider2D l_first = l_boxes[i];
                    BoxCollider2D l_second = l_boxes[j];
                    // No Rigidbody2D is needed here and only enter messages are sent, unlike
                    // Unity, which needs a Rigidbody2D on one of the two objects and also sends
                    // stay and exit messages.
                    if ((!l_first.isTrigger && !l_second.isTrigger) || l_first.gameObject == l_second.gameObject || !Overlap(l_first, l_second))
                    {
                        continue;
                    }
                    l_touching.Add((l_first, l_second));
                    if (!s_touching.Contains((l_first, l_second)))
                    {
                        l_entered.Add((l_first, l_second));
                    }
                }
            }
            s_touching = l_touching;
            foreach ((BoxCollider2D l_first, BoxCollider2D l_second) in l_entered)
            {
                Tell(l_first, l_second);
                Tell(l_second, l_first);
            }
        }

        private static void Tell(BoxCollider2D a_box, BoxCollider2D a_other)
        {
            foreach (Component l_component in a_box.gameObject.m_components.ToArray())
            {
                // Disabled components are skipped here, while Unity also sends trigger messages to
                // disabled MonoBehaviours.
                if (l_component.m_enabledState)
                {
                    Engine.Send(l_component, "OnTriggerEnter2D", a_other);
                }
            }
        }

        private static bool Overlap(BoxCollider2D a_first, BoxCollider2D a_second)
        {
            Vector2 l_firstMin = a_first.Min, l_firstMax = a_first.Max, l_secondMin = a_second.Min, l_secondMax = a_second.Max;
            return l_firstMin.x < l_secondMax.x && l_secondMin.x < l_firstMax.x && l_firstMin.y < l_secondMax.y && l_secondMin.y < l_firstMax.y;
        }

        private static List<BoxCollider2D> Boxes(int a_layerMask)
        {
            var l_boxes = new List<BoxCollider2D>();
            foreach (Component l_component in Engine.s_components)
            {
                if (l_component is BoxCollider2D l_box && l_box.m_enabledState && (a_layerMask & (1 << l_box.gameObject.layer)) != 0)
                {
                    l_boxes.Add(l_box);
                }
            }
            return l_boxes;
        }

        /// <summary>
        /// The distance along the ray at which the circle first touches the box, or infinity.
        /// </summary>
        private static float Sweep(BoxCollider2D a_box, Vector2 a_origin, float a_radius, Vector2 a_direction)
        {
            if (a_box.DistanceTo(a_origin) <= a_radius)
            {
                return 0.0f;
            }
            Vector2 l_min = a_box.Min - new Vector2(a_radius, a_radius);
            Vector2 l_max = a_box.Max + new Vector2(a_radius, a_radius);
            float l_enter = 0.0f;
            float l_exit = float.PositiveInfinity;
            if (!Slab(a_origin.x, a_direction.x, l_min.x, l_max.x, ref l_enter, ref l_exit)
                || !Slab(a_origin.y, a_direction.y, l_min.y, l_max.y, ref l_enter, ref l_exit))
            {
                return float.PositiveInfinity;
            }
            Vector2 l_point = a_origin + a_direction * l_enter;
            bool l_besideX = l_point.x < a_box.Min.x || l_point.x > a_box.Max.x;
            bool l_besideY = l_point.y < a_box.Min.y || l_point.y > a_box.Max.y;
            if (!(l_besideX && l_besideY))
            {
                return l_enter;
            }
            // Entered at a corner: the hit is where the ray meets the circle round that corner.
            var l_corner = new Vector2(l_point.x < a_box.Min.x ? a_box.Min.x : a_box.Max.x, l_point.y < a_box.Min.y ? a_box.Min.y : a_box.Max.y);
            Vector2 l_toOrigin = a_origin - l_corner;
            float l_b = l_toOrigin.x * a_direction.x + l_toOrigin.y * a_direction.y;
            float l_c = l_toOrigin.x * l_toOrigin.x + l_toOrigin.y * l_toOrigin.y - a_radius * a_radius;
            float l_discriminant = l_b * l_b - l_c;
            return l_discriminant < 0.0f ? float.PositiveInfinity : -l_b - (float)Math.Sqrt(l_discriminant);
        }

        private static bool Slab(float a_origin, float a_direction, float a_min, float a_max, ref float a_enter, ref float a_exit)
        {
            if (Math.Abs(a_direction) < 1e-7f)
            {
                return a_origin >= a_min && a_origin <= a_max;
            }
            float l_first = (a_min - a_origin) / a_direction;
            float l_second = (a_max - a_origin) / a_direction;
            a_enter = Math.Max(a_enter, Math.Min(l_first, l_second));
            a_exit = Math.Min(a_exit, Math.Max(l_first, l_second));
            return a_enter <= a_exit;
        }
    }
}
