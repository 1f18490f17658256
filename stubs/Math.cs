// Stand-in for the Unity engine (a host program, not rebuilt): vectors, colours, curves and the
// random numbers src/ uses.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float a_x, float a_y)
        {
            x = a_x;
            y = a_y;
        }

        public static Vector2 zero => new Vector2(0.0f, 0.0f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector2 Scale(Vector2 a_left, Vector2 a_right) => new Vector2(a_left.x * a_right.x, a_left.y * a_right.y);

        public static Vector2 operator +(Vector2 a_left, Vector2 a_right) => new Vector2(a_left.x + a_right.x, a_left.y + a_right.y);
        public static Vector2 operator -(Vector2 a_left, Vector2 a_right) => new Vector2(a_left.x - a_right.x, a_left.y - a_right.y);
        public static Vector2 operator *(Vector2 a_vector, float a_scale) => new Vector2(a_vector.x * a_scale, a_vector.y * a_scale);
        public static Vector2 operator /(Vector2 a_vector, float a_scale) => new Vector2(a_vector.x / a_scale, a_vector.y / a_scale);
        public static implicit operator Vector3(Vector2 a_vector) => new Vector3(a_vector.x, a_vector.y, 0.0f);
        public static implicit operator Vector2(Vector3 a_vector) => new Vector2(a_vector.x, a_vector.y);
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float a_x, float a_y, float a_z)
        {
            x = a_x;
            y = a_y;
            z = a_z;
        }

        public static Vector3 zero => new Vector3(0.0f, 0.0f, 0.0f);
        public static Vector3 one => new Vector3(1.0f, 1.0f, 1.0f);
        public static Vector3 up => new Vector3(0.0f, 1.0f, 0.0f);
        public static Vector3 down => new Vector3(0.0f, -1.0f, 0.0f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 Scale(Vector3 a_left, Vector3 a_right) => new Vector3(a_left.x * a_right.x, a_left.y * a_right.y, a_left.z * a_right.z);

        public static Vector3 operator +(Vector3 a_left, Vector3 a_right) => new Vector3(a_left.x + a_right.x, a_left.y + a_right.y, a_left.z + a_right.z);
        public static Vector3 operator -(Vector3 a_left, Vector3 a_right) => new Vector3(a_left.x - a_right.x, a_left.y - a_right.y, a_left.z - a_right.z);
        public static Vector3 operator -(Vector3 a_vector) => new Vector3(-a_vector.x, -a_vector.y, -a_vector.z);
        public static Vector3 operator *(Vector3 a_vector, float a_scale) => new Vector3(a_vector.x * a_scale, a_vector.y * a_scale, a_vector.z * a_scale);
        public static Vector3 operator /(Vector3 a_vector, float a_scale) => new Vector3(a_vector.x / a_scale, a_vector.y / a_scale, a_vector.z / a_scale);
    }

    [Serializable]
    public struct Vector2Int
    {
        public int x;
        public int y;
    }

    [Serializable]
    public struct Vector3Int
    {
        public int x;
        public int y;
        public int z;
    }

    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float a_x, float a_y, float a_z, float a_w)
        {
            x = a_x;
            y = a_y;
            z = a_z;
            w = a_w;
        }

        public static Quaternion identity => new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float a_r, float a_g, float a_b, float a_a = 1.0f)
        {
            r = a_r;
            g = a_g;
            b = a_b;
            a = a_a;
        }

        public static Color white => new Color(1.0f, 1.0f, 1.0f);

        /// <summary>
        /// a_t is clamped to 0..1.
        /// </summary>
        public static Color Lerp(Color a_from, Color a_to, float a_t)
        {
            a_t = Mathf.Clamp01(a_t);
            return new Color(a_from.r + (a_to.r - a_from.r) * a_t, a_from.g + (a_to.g - a_from.g) * a_t,
                a_from.b + (a_to.b - a_from.b) * a_t, a_from.a + (a_to.a - a_from.a) * a_t);
        }
    }

    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float a_x, float a_y, float a_width, float a_height)
        {
            x = a_x;
            y = a_y;
            width = a_width;
            height = a_height;
        }

        public Vector2 size => new Vector2(width, height);
    }

    /// <summary>
    /// A bit per layer; converts to and from its int value.
    /// </summary>
    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask a_mask) => a_mask.value;
        public static implicit operator LayerMask(int a_value) => new LayerMask { value = a_value };
    }

    public static class Mathf
    {
        public static float Min(float a_left, float a_right) => a_left < a_right ? a_left : a_right;
        public static int Max(int a_left, int a_right) => a_left > a_right ? a_left : a_right;
        public static float Clamp01(float a_value) => a_value < 0.0f ? 0.0f : a_value > 1.0f ? 1.0f : a_value;
    }

    public static class Random
    {
        private static System.Random s_random = new System.Random();

        public static void InitState(int a_seed) => s_random = new System.Random(a_seed);

        /// <summary>
        /// a_max is excluded; equal bounds give a_min.
        /// </summary>
        public static int Range(int a_min, int a_max) => a_max <= a_min ? a_min : s_random.Next(a_min, a_max);

        /// <summary>
        /// Both bounds are included.
        /// </summary>
        public static float Range(float a_min, float a_max)
        {
            float l_value = a_min + (a_max - a_min) * (float)(s_random.Next(0, 1 << 24) / (double)((1 << 24) - 1));
            return l_value;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float a_time, float a_value)
        {
            time = a_time;
            value = a_value;
        }
    }

    /// <summary>
    /// Interpolates linearly between its keys, held at the ends.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_keys;

        public AnimationCurve(params Keyframe[] a_keys)
        {
            m_keys = a_keys;
        }

        public Keyframe[] keys => (Keyframe[])m_keys.Clone();
        public int length => m_keys.Length;

        /// <summary>
        /// Values between two keys follow a straight line here. Unity instead evaluates a cubic
        /// curve from each key's in and out tangents, and keys built with Keyframe(time, value) get
        /// zero tangents, so they ease in and out. With keys 0→0 and 1→1, time 0.25 gives 0.25 here
        /// but about 0.16 in Unity.
        /// </summary>
        public float Evaluate(float a_time)
        {
            if (m_keys.Length == 0)
            {
                return 0.0f;
            }
            if (a_time <= m_keys[0].time)
            {
                return m_keys[0].value;
            }
            for (int i = 1; i < m_keys.Length; i++)
            {
                if (a_time <= m_keys[i].time)
                {
                    Keyframe l_from = m_keys[i - 1];
                    float l_t = (a_time - l_from.time) / (m_keys[i].time - l_from.time);
                    return l_from.value + (m_keys[i].value - l_from.value) * l_t;
                }
            }
            return m_keys[m_keys.Length - 1].value;
        }
    }
}
