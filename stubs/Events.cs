// Stand-in for the Unity engine (a host program, not rebuilt): inspector events. Their listeners
// stand for the inspector's wiring and are copied by Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 a_arg0);

    public delegate void UnityAction<T0, T1>(T0 a_arg0, T1 a_arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_listeners = new List<Delegate>();

        protected void Add(Delegate a_listener) => m_listeners.Add(a_listener);

        /// <summary>
        /// A listener added during Invoke takes effect on the next Invoke.
        /// </summary>
        protected Delegate[] Listeners() => m_listeners.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction a_call) => Add(a_call);

        public void Invoke()
        {
            foreach (Delegate l_listener in Listeners())
            {
                ((UnityAction)l_listener)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> a_call) => Add(a_call);

        public void Invoke(T0 a_arg0)
        {
            foreach (Delegate l_listener in Listeners())
            {
                ((UnityAction<T0>)l_listener)(a_arg0);
            }
        }
    }
}
