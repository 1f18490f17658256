using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Builds what a scene would hold: objects whose serialized fields are set before they wake.
/// </summary>
internal static class Scene
{
    /// <summary>
    /// Starts a new scene with its high score file in a folder of its own.
    /// </summary>
    public static void New()
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
    }

    /// <summary>
    /// A new object holding T, its fields set (name, value pairs) before Awake runs.
    /// </summary>
    public static T Add<T>(params object[] a_fields) where T : Component => Add<T>(new GameObject(typeof(T).Name), a_fields);

    public static T Add<T>(GameObject a_object, params object[] a_fields) where T : Component
    {
        bool l_active = a_object.activeSelf;
        a_object.SetActive(false);
        T l_component = a_object.AddComponent<T>();
        Set(l_component, a_fields);
        a_object.SetActive(l_active);
        return l_component;
    }

    /// <summary>
    /// An object under an inactive holder, as a prefab asset that never runs itself.
    /// </summary>
    public static GameObject Prefab(string a_name)
    {
        var l_holder = new GameObject("Prefabs");
        l_holder.SetActive(false);
        var l_prefab = new GameObject(a_name);
        l_prefab.transform.SetParent(l_holder.transform);
        return l_prefab;
    }

    public static T Asset<T>(params object[] a_fields) where T : ScriptableObject => Set(ScriptableObject.CreateInstance<T>(), a_fields);

    public static T Set<T>(T a_target, params object[] a_fields) where T : class
    {
        for (int i = 0; i < a_fields.Length; i += 2)
        {
            EngineHost.Set(a_target, (string)a_fields[i], a_fields[i + 1]);
        }
        return a_target;
    }

    /// <summary>
    /// An inspector event wired to a_listener.
    /// </summary>
    public static UnityEvent Event(UnityAction a_listener)
    {
        var l_event = new UnityEvent();
        l_event.AddListener(a_listener);
        return l_event;
    }

    public static T Event<T, TArg>(UnityAction<TArg> a_listener) where T : UnityEvent<TArg>, new()
    {
        var l_event = new T();
        l_event.AddListener(a_listener);
        return l_event;
    }

    public static void Frames(int a_count, float a_seconds = 0.1f)
    {
        for (int i = 0; i < a_count; i++)
        {
            EngineHost.RunFrame(a_seconds);
        }
    }
}
