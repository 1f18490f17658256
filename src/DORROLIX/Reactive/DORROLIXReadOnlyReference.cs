/*
 * Serializable field that supplies a value either inline or from a shared read-only variable
 * asset, chosen by m_useDefault, which starts true.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public abstract class DORROLIXReadOnlyReference<T,K> where K : DORROLIXReadOnlyVariable<T>
    {
        [SerializeField] protected T m_default;
        [SerializeField] protected K m_value;

        [SerializeField] protected bool m_useDefault = true;

        /// <summary>
        /// With m_useDefault false and m_value an asset holding 3, Value is 3, read through the
        /// asset's implicit conversion. With the flag true, Value is m_default.
        /// </summary>
        public T Value => m_useDefault ? m_default : m_value;

        protected DORROLIXReadOnlyReference() {}
        protected DORROLIXReadOnlyReference(T a_value) 
        {
          m_useDefault = true;
          m_default = a_value;
        }

        public static implicit operator T( DORROLIXReadOnlyReference<T,K> a_reference ) => a_reference.Value;
    }
}
