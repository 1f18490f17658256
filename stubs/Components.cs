// Stand-in for the Unity engine (a host program, not rebuilt): the graphics, audio, UI and scene
// parts src/ touches. Nothing is drawn or heard; they hold the state the game sets.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        [SerializeField] private Color m_color = Color.white;
        [SerializeField] private Sprite m_sprite;

        public Color color { get => m_color; set => m_color = value; }
        public Sprite sprite { get => m_sprite; set => m_sprite = value; }
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] private bool m_isPlaying;

        public bool isPlaying => m_isPlaying;

        public void Play() => m_isPlaying = true;
        public void Stop() => m_isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        [SerializeField] private Color m_color = Color.white;
        [SerializeField] private float m_fillAmount = 1.0f;

        public Color color { get => m_color; set => m_color = value; }
        public float fillAmount { get => m_fillAmount; set => m_fillAmount = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// current is the last one enabled.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        [SerializeField] private int m_DragThreshold = 10;

        public static EventSystem current { get; private set; }

        public int pixelDragThreshold { get => m_DragThreshold; set => m_DragThreshold = value; }

        private void OnEnable()
        {
            current = this;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene s_active = new Scene { name = "Main" };

        public static event UnityEngine.Events.UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene CreateScene(string a_name) => new Scene { name = a_name };

        public static bool SetActiveScene(Scene a_scene)
        {
            Scene l_previous = s_active;
            s_active = a_scene;
            activeSceneChanged?.Invoke(l_previous, a_scene);
            return true;
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string a_oldName)
        {
        }
    }
}
