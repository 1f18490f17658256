// Stand-in for the Unity engine (a host program, not rebuilt): time, input, screen, camera, log,
// application paths, resources and the attributes src/ uses.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1.0f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }

        internal static void Advance(float a_seconds)
        {
            unscaledDeltaTime = a_seconds;
            deltaTime = a_seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1.0f;
            deltaTime = 0.0f;
            unscaledDeltaTime = 0.0f;
            time = 0.0f;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public enum KeyCode
    {
        A = 97,
        D = 100
    }

    public static class Input
    {
        private static Touch[] s_touches = new Touch[0];
        private static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

        public static int touchCount => s_touches.Length;
        public static Touch[] touches => (Touch[])s_touches.Clone();

        public static bool GetKey(KeyCode a_key) => s_keys.Contains(a_key);

        internal static void Set(Touch[] a_touches, params KeyCode[] a_keys)
        {
            s_touches = a_touches;
            s_keys.Clear();
            s_keys.UnionWith(a_keys);
        }
    }

    /// <summary>
    /// A host may set the screen's size and density.
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// These are settable here, while Unity's Screen.width, height and dpi are read-only.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 320.0f;
    }

    /// <summary>
    /// An orthographic view centred on the camera; main is the first active one.
    /// </summary>
    public class Camera : Behaviour
    {
        [SerializeField] private float m_orthographicSize = 5.0f;

        public float orthographicSize { get => m_orthographicSize; set => m_orthographicSize = value; }

        public static Camera main
        {
            get
            {
                foreach (Component l_component in Engine.s_components)
                {
                    // Any enabled camera is taken here, unlike Unity, whose main is the first
                    // enabled camera tagged MainCamera.
                    if (l_component is Camera l_camera && l_camera.m_enabledState)
                    {
                        return l_camera;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 a_position)
        {
            // The camera's rotation is ignored and the view is always orthographic, unlike Unity,
            // which applies the camera's transform and projection.
            float l_unitsPerPixel = 2.0f * m_orthographicSize / Screen.height;
            Vector3 l_centre = transform.position;
            return new Vector3(l_centre.x + (a_position.x - Screen.width * 0.5f) * l_unitsPerPixel,
                l_centre.y + (a_position.y - Screen.height * 0.5f) * l_unitsPerPixel, l_centre.z + a_position.z);
        }
    }

    /// <summary>
    /// Nothing is rendered, so there is nothing to update.
    /// </summary>
    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object a_message) => Console.WriteLine(a_message);
        public static void Log(object a_message, Object a_context) => Console.WriteLine(a_message);
        public static void LogWarning(object a_message) => Console.WriteLine("Warning: " + a_message);
        public static void LogWarning(object a_message, Object a_context) => LogWarning(a_message);
        public static void LogError(object a_message) => Console.WriteLine("Error: " + a_message);
        public static void LogError(object a_message, Object a_context) => LogError(a_message);

        /// <summary>
        /// Pauses the editor; there is none.
        /// </summary>
        public static void Break()
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// False: this is a player, unless a test says otherwise.
        /// </summary>
        public static bool isEditor { get; set; }

        /// <summary>
        /// A folder that outlives the process; UNITY_PERSISTENT_DATA_PATH may point it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string l_path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(l_path))
                {
                    // The folder names here are fixed, while Unity builds the path from the
                    // project's company and product names.
                    l_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DefaultCompany", "Game");
                }
                Directory.CreateDirectory(l_path);
                return l_path;
            }
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();

        public static T Load<T>(string a_path) where T : Object
        {
            return s_resources.TryGetValue(a_path, out Object l_object) ? l_object as T : null;
        }

        internal static void Put(string a_path, Object a_object) => s_resources[a_path] = a_object;
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : PropertyAttribute
    {
        /// <summary>
        /// The text is dropped here, while Unity keeps it in the attribute's tooltip field.
        /// </summary>
        public TooltipAttribute(string a_tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float a_height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type a_type)
        {
            Types = new[] { a_type };
        }

        internal Type[] Types { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string a_itemName)
        {
        }
    }
}
