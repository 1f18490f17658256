/*
 * Extension that wraps any enumerable in a new DORROLIXObservableCollection by passing the source
 * to that collection's constructor.
 */
using System.Collections.Generic;

namespace DORROLIX.Reactive
{
    public static class DORROLIXObservableCollection_Ext
    {
        public static DORROLIXObservableCollection<T> ToReactiveCollection<T>(this IEnumerable<T> a_source)
        {
            return new DORROLIXObservableCollection<T>(a_source);
        }
    }
}
