/*
 * Asset-backed set of items that sends change notifications. Add and Remove replace an immutable
 * list, ignore an item already present or already absent, and then push the item to the add or
 * remove subject. Those subjects are created only when OnAdd or OnSub is first called, and Dispose
 * completes and releases both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORROLIX.Reactive
{
    public abstract class DORROLIXScriptableCollection<T> : ScriptableObject, IReadOnlyList<T>
    {
        private bool m_disposedValue;
        private DORROLIXSubject<T> m_itemSub;
        private DORROLIXSubject<T> m_itemAdd;
        private DORROLIXImmutableList<T> m_inmList = DORROLIXImmutableList<T>.Empty;

        #region Collection Properties

        public int Count => m_inmList.Data.Length;

        public T this[int a_index] => m_inmList.Data[ a_index ];

        public void Add(T a_item)
        {
            // Duplicates are dropped before any notification. Adding the same collider twice
            // leaves Count at 1 and fires one add event.
            if( m_inmList.IndexOf(a_item) >= 0 )
            {
              return;
            }

            m_inmList = m_inmList.Add( a_item );
            // If nobody has called OnAdd yet, the subject is null and the add goes unannounced.
            m_itemAdd?.OnNext(a_item);
        }


        public void Remove(T a_item)
        {
            if( m_inmList.IndexOf(a_item) < 0 )
            {
                return;
            }
            
            m_inmList = m_inmList.Remove( a_item );
            m_itemSub?.OnNext(a_item);
        }


        public IEnumerator<T> GetEnumerator()
        {
            // The Data array is read once when iteration begins, so if Add or Remove swaps
            // m_inmList during the loop, the loop still walks the same array.
            foreach( var element in m_inmList.Data )
            {
                yield return element;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        #endregion

        #region Widget General

        public Observable<T> OnSub() => m_itemSub ?? (m_itemSub = new DORROLIXSubject<T>());
        public Observable<T> OnAdd() => m_itemAdd ?? (m_itemAdd = new DORROLIXSubject<T>());

        private void DisposeSubject<TSubject>( ref DORROLIXSubject<TSubject> a_subject )
        {
            if( a_subject == null )
            {
              return;
            }

            // The finally block disposes the subject and clears the field even if an observer
            // throws during OnCompleted.
            try
            {
              a_subject.OnCompleted();
            }
            finally
            {
              a_subject.Dispose();
              a_subject = null;
            }
        }

        protected virtual void Dispose( bool a_disposing )
        {
            if( m_disposedValue )
            {
              return;
            }

            if( a_disposing )
            {
                DisposeSubject( ref m_itemSub);
                DisposeSubject( ref m_itemAdd);
            }

            m_disposedValue = true;
        }

        public void Dispose()
        {
          Dispose( true );
        }
        
        #endregion

    }
}
