/*
 * Gives read-only, indexed, enumerable access to a collection, plus separate observable streams
 * for adds, moves, removes, replacements, resets and count changes.
 */
using System.Collections.Generic;

namespace DORROLIX.Reactive
{
    public interface IReadOnlyObservableCollection<T> : IEnumerable<T>
    {
        int Count { get; }

        T this[int a_index] { get; }

        Observable<OnAddItemMessage<T>> ObserveAdd();
        Observable<int> ObserveCountChanged(bool a_notifyCurrentCount = false);
        Observable<OnMoveItemMessage<T>> ObserveMove();
        Observable<OnRemoveItemMessage<T>> ObserveRemove();
        Observable<OnItemReplaceMessage<T>> ObserveReplace();
        /// <summary>
        /// A reset carries no payload, so its stream emits Void.
        /// </summary>
        Observable<Void> ObserveReset();
    }
}
