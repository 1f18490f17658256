using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DORROLIX.Utilities
{
    /// <summary>
    /// Decides whether a Unity object can stand for a given type: either the object itself is of
    /// that type, or it is a GameObject carrying a component of that type.
    /// </summary>
    public static class DORROLIXUnityReflector
    {
        public static bool IsInstanceOf(Type a_type, Object a_object)
        {
            return GetInstanceOf(a_type, a_object) != null;
        }

        /// <summary>
        /// Returns the object itself when it fits, else the GameObject's first fitting component,
        /// else null. Interfaces count, so a component implementing a_type fits.
        /// </summary>
        public static Object GetInstanceOf(Type a_type, Object a_object)
        {
            if (a_object == null)
            {
                return null;
            }

            if (a_type.IsInstanceOfType(a_object))
            {
                return a_object;
            }

            var l_gameObject = a_object as GameObject;
            return l_gameObject == null ? null : l_gameObject.GetComponent(a_type);
        }
    }
}
