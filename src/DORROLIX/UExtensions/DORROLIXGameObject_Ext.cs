using UnityEngine;

namespace DORROLIX.UExtensions
{
    /// <summary>
    /// Extensions to GameObject.
    /// </summary>
    public static class DORROLIXGameObject_Ext
    {
        /// <summary>
        /// Returns the object's T, adding one first when it has none, so the result is never null.
        /// </summary>
        public static T ForceComponent<T>(this GameObject a_gameObject) where T : Component
        {
            var l_component = a_gameObject.GetComponent<T>();
            if (l_component == null)
            {
                l_component = a_gameObject.AddComponent<T>();
            }

            return l_component;
        }
    }
}
