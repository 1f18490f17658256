using System;
using System.Collections;
using System.Collections.Generic;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// List that tells its subscribers about every add, remove, move, replace and clear. Each
    /// change is made first and announced after, so a subscriber already sees the new state.
    /// </summary>
    public class DORROLIXObservableCollection<T> : IReadOnlyObservableCollection<T>
    {
        private readonly List<T> m_items;
        private readonly DORROLIXSubject<OnAddItemMessage<T>> m_onAdd = new DORROLIXSubject<OnAddItemMessage<T>>();
        private readonly DORROLIXSubject<OnRemoveItemMessage<T>> m_onRemove = new DORROLIXSubject<OnRemoveItemMessage<T>>();
        private readonly DORROLIXSubject<OnMoveItemMessage<T>> m_onMove = new DORROLIXSubject<OnMoveItemMessage<T>>();
        private readonly DORROLIXSubject<OnItemReplaceMessage<T>> m_onReplace = new DORROLIXSubject<OnItemReplaceMessage<T>>();
        private readonly DORROLIXSubject<Void> m_onReset = new DORROLIXSubject<Void>();
        private readonly DORROLIXSubject<int> m_onCountChanged = new DORROLIXSubject<int>();

        /// <summary>
        /// The items are copied, so later changes to the source do not reach this collection.
        /// </summary>
        public DORROLIXObservableCollection(IEnumerable<T> a_source)
        {
            m_items = new List<T>(a_source);
        }

        public int Count => m_items.Count;

        /// <summary>
        /// Setting sends a replace message even when the new item equals the old one.
        /// </summary>
        public T this[int a_index]
        {
            get => m_items[a_index];
            set
            {
                var l_oldValue = m_items[a_index];
                m_items[a_index] = value;
                m_onReplace.OnNext(new OnItemReplaceMessage<T>(a_index, l_oldValue, value));
            }
        }

        public void Add(T a_item)
        {
            m_items.Add(a_item);
            m_onAdd.OnNext(new OnAddItemMessage<T>(m_items.Count - 1, a_item));
            m_onCountChanged.OnNext(m_items.Count);
        }

        /// <summary>
        /// Removes the first equal item; returns false, and sends nothing, when there is none.
        /// </summary>
        public bool Remove(T a_item)
        {
            var l_index = m_items.IndexOf(a_item);
            if (l_index < 0)
            {
                return false;
            }

            var l_removed = m_items[l_index];
            m_items.RemoveAt(l_index);
            m_onRemove.OnNext(new OnRemoveItemMessage<T>(l_index, l_removed));
            m_onCountChanged.OnNext(m_items.Count);
            return true;
        }

        /// <summary>
        /// a_newIndex is the item's index after the move; the count does not change.
        /// </summary>
        public void Move(int a_oldIndex, int a_newIndex)
        {
            var l_item = m_items[a_oldIndex];
            m_items.RemoveAt(a_oldIndex);
            m_items.Insert(a_newIndex, l_item);
            m_onMove.OnNext(new OnMoveItemMessage<T>(l_item, a_oldIndex, a_newIndex));
        }

        /// <summary>
        /// Always sends a reset; the count change is sent only if there was something to clear.
        /// </summary>
        public void Clear()
        {
            var l_count = m_items.Count;
            m_items.Clear();
            m_onReset.OnNext(default(Void));
            if (l_count > 0)
            {
                m_onCountChanged.OnNext(0);
            }
        }

        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public Observable<OnAddItemMessage<T>> ObserveAdd() => m_onAdd;

        public Observable<int> ObserveCountChanged(bool a_notifyCurrentCount = false)
        {
            if (a_notifyCurrentCount)
            {
                return new CurrentCountObservable(this);
            }

            return m_onCountChanged;
        }

        public Observable<OnMoveItemMessage<T>> ObserveMove() => m_onMove;
        public Observable<OnRemoveItemMessage<T>> ObserveRemove() => m_onRemove;
        public Observable<OnItemReplaceMessage<T>> ObserveReplace() => m_onReplace;
        public Observable<Void> ObserveReset() => m_onReset;

        /// <summary>
        /// Each Subscribe hears the Count of that moment first and then every later change.
        /// </summary>
        private class CurrentCountObservable : Observable<int>
        {
            private readonly DORROLIXObservableCollection<T> m_parent;

            public CurrentCountObservable(DORROLIXObservableCollection<T> a_parent)
            {
                m_parent = a_parent;
            }

            /// <summary>
            /// Subscribes before sending the current Count, so a change made by the observer in
            /// answer to it is heard as well.
            /// </summary>
            public IDisposable Subscribe(Observer<int> a_observer)
            {
                var l_subscription = m_parent.m_onCountChanged.Subscribe(a_observer);
                a_observer.OnNext(m_parent.m_items.Count);
                return l_subscription;
            }
        }
    }
}
