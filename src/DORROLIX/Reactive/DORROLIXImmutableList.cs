using System;
using System.Collections.Generic;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// List that never changes after it is built: Add and Remove return a new list and leave this
    /// one as it was, so a reader holding Data is never disturbed by a change.
    /// </summary>
    public class DORROLIXImmutableList<T>
    {
        public static readonly DORROLIXImmutableList<T> Empty = new DORROLIXImmutableList<T>(new T[0]);

        private readonly T[] m_data;

        /// <summary>
        /// The backing array itself, not a copy, so callers must only read it.
        /// </summary>
        public T[] Data => m_data;

        private DORROLIXImmutableList(T[] a_data)
        {
            m_data = a_data;
        }

        /// <summary>
        /// Appends at the end; duplicates are allowed here.
        /// </summary>
        public DORROLIXImmutableList<T> Add(T a_value)
        {
            var l_data = new T[m_data.Length + 1];
            Array.Copy(m_data, l_data, m_data.Length);
            l_data[m_data.Length] = a_value;
            return new DORROLIXImmutableList<T>(l_data);
        }

        /// <summary>
        /// Removes the first equal item only; with no equal item, this same list is returned.
        /// </summary>
        public DORROLIXImmutableList<T> Remove(T a_value)
        {
            var l_index = IndexOf(a_value);
            if (l_index < 0)
            {
                return this;
            }

            var l_length = m_data.Length;
            if (l_length == 1)
            {
                return Empty;
            }

            var l_data = new T[l_length - 1];
            Array.Copy(m_data, 0, l_data, 0, l_index);
            Array.Copy(m_data, l_index + 1, l_data, l_index, l_length - l_index - 1);
            return new DORROLIXImmutableList<T>(l_data);
        }

        /// <summary>
        /// Compares with EqualityComparer&lt;T&gt;.Default; returns -1 when no item is equal.
        /// </summary>
        public int IndexOf(T a_value)
        {
            var l_comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < m_data.Length; i++)
            {
                if (l_comparer.Equals(m_data[i], a_value))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
