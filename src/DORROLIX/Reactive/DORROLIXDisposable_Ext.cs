namespace DORROLIX.Reactive
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using DORROLIX.Utilities;
    public static class DORROLIXDisposable_Ext
    {
        /// <summary>
        /// 지정한 컬렉션에 Dispose 가능한 객체를 등록.
        /// </summary>
        /// <example>
        /// var subscribe = observable.Subscrube(DORROLIXLogger.Log);
        /// subscribe.AddTo(m_disposableList);
        /// </example>
        /// <param name="a_disposable">등록할 Dispose 객체</param>
        /// <param name="a_composite">등록 받을 컬렉션(==List)</param>
        public static void AddTo(this IDisposable a_disposable, DORROLIXDisposableSet a_composite)
        {
            // The composite is expected to dispose everything added to it. This only registers the
            // disposable and does not dispose it.
            a_composite.Add(a_disposable);
        }

        /// <summary>
        /// This is the same as above, but for any collection of disposables. The caller owns
        /// disposing the collection's contents.
        /// </summary>
        public static void AddTo(this IDisposable a_disposable, ICollection<IDisposable> a_composite)
        {
            a_composite.Add(a_disposable);
        }
    }
}
