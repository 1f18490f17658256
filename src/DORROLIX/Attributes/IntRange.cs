/*
 * Serializable int bounds kept in private serialized fields, with Random drawing a value between
 * them.
 */
using UnityEngine;

namespace DORROLIX.Attributes
{
    [System.Serializable]
    public class IntRange
    {
        [SerializeField]
        private int m_startValue;
        [SerializeField]
        private int m_endValue;

        public IntRange(int a_startValue, int a_endValue)
        {
            m_startValue = a_startValue;
            m_endValue = a_endValue;
        }

        public int StartValue { get => m_startValue; set => m_startValue = value; }
        public int EndValue { get => m_endValue; set => m_endValue = value; }
        /// <summary>
        /// The int overload of UnityEngine.Random.Range excludes the end value, so bounds 1 and 4
        /// yield 1, 2 or 3.
        /// </summary>
        public int Random => UnityEngine.Random.Range(m_startValue, m_endValue);
    }
}
