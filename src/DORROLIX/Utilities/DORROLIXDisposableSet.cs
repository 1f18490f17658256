using System;
using System.Collections.Generic;

namespace DORROLIX.Utilities
{
    /// <summary>
    /// Collects handles so they can be disposed together. Dispose empties the set, and it can be
    /// filled and disposed again any number of times.
    /// </summary>
    public class DORROLIXDisposableSet : IDisposable
    {
        private readonly List<IDisposable> m_disposables = new List<IDisposable>();

        public void Add(IDisposable a_disposable)
        {
            m_disposables.Add(a_disposable);
        }

        /// <summary>
        /// The set is emptied before the handles are disposed, so a handle added during the loop is
        /// kept for the next Dispose instead of breaking this one.
        /// </summary>
        public void Dispose()
        {
            var l_disposables = m_disposables.ToArray();
            m_disposables.Clear();
            for (int i = 0; i < l_disposables.Length; i++)
            {
                l_disposables[i].Dispose();
            }
        }
    }
}
