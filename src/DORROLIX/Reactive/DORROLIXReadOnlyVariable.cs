/*
 * Asset wrapping one serialized value that callers can read but not set through its public
 * members.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class DORROLIXReadOnlyVariable<T> : DORROLIXVariable, IReadOnlyProperty<T>
    {
        [SerializeField] protected T m_value;

        public T Value => m_value;

        public static implicit operator T( DORROLIXReadOnlyVariable<T> a_instance ) => 
            a_instance.Value;

        /// <summary>
        /// For example, (DORROLIXReadOnlyVariable&lt;int&gt;)5 gives a new in-memory instance whose
        /// Value is 5; it is not saved as a project asset.
        /// </summary>
        public static explicit operator DORROLIXReadOnlyVariable<T> ( T a_value )
        {
            var result = ScriptableObject.CreateInstance<DORROLIXReadOnlyVariable<T>>();
            result.m_value = a_value;
            return result;
        }

    }
}
