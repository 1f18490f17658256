/*
 * Extensions that let callers subscribe to Observable and Observable<T> with plain delegates. Each
 * overload wraps the callbacks in a DORROLIXActionToObserver and returns the IDisposable produced
 * by the observable's own Subscribe.
 */
using System;

namespace DORROLIX.Reactive
{
    public static class DORROLIXObservable_ext
    {
        public static IDisposable Subscribe(this Observable a_observable, Action a_onNext)
        {
            var observer = new DORROLIXActionToObserver(a_onNext);
            return a_observable.Subscribe(observer);
        }

        /// <summary>
        /// This overload also passes a completion callback to the adapter along with the next
        /// callback.
        /// </summary>
        public static IDisposable Subscribe(this Observable a_observable, Action a_onNext, Action a_onCompleted)
        {
            var observer = new DORROLIXActionToObserver(a_onNext, a_onCompleted);
            return a_observable.Subscribe(observer);
        }

        public static IDisposable Subscribe<T>(this Observable<T> a_observable, Action<T> a_onNext)
        {
            var observer = new DORROLIXActionToObserver<T>(a_onNext);
            return a_observable.Subscribe(observer);
        }

        public static IDisposable Subscribe<T>(this Observable<T> a_observable, Action<T> a_onNext, Action a_onCompleted)
        {
            var observer = new DORROLIXActionToObserver<T>(a_onNext, a_onCompleted);
            return a_observable.Subscribe(observer);
        }

        /// <summary>
        /// Wraps the observable in a DORROLIXReadOnlyObservableProperty and returns it typed only
        /// as the read-only interface.
        /// </summary>
        public static IReadOnlyObservableProperty<T> ToIReadOnlyReactiveProperty<T>(this Observable<T> a_observable)
        {
            return new DORROLIXReadOnlyObservableProperty<T>(a_observable);
        }
    }
}
