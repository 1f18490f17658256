/*
 * Builds chains of stream operators on top of Observable and Observer. Each extension method only
 * wraps its source in a private operator observable, and nothing runs until Subscribe is called.
 * Subscribing an operator subscribes its source with a new inner observer that wraps the
 * downstream observer, so values flow from the source, through the inner observer, to the
 * downstream observer. The IDisposable handed back is whatever the source's Subscribe returned.
 * Counters, timestamps, buffers and running totals live in the inner observer, so each
 * subscription keeps its own state and two subscribers never share a count, and every inner
 * observer forwards OnCompleted unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORROLIX.Reactive
{

    /// <summary>
    /// <see cref="Observable{T}"/>에 사용할 수있는 연산자
    /// </summary>
    public static class DORROLIXObservableOperators
    {
        /// <summary>
        /// 주어진 값이 필터를 통과 할 때 리턴합니다.
        /// </summary>
        /// <typeparam name="T">값의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_filter">make a result when result true.</param>
        /// <returns>새 Observable을 반환합니다.</returns>
        public static Observable<T> Where<T>(this Observable<T> a_observable, Predicate<T> a_filter)
        {
            // Only captures the source and the filter. The predicate runs once per value, and only
            // after someone subscribes.
            return new WhereObservable<T>(a_observable, a_filter);
        }
        /// <summary>
        /// 주어진 값을 지정한 값으로 대체하여 반환합니다.
        /// </summary>
        /// <typeparam name="T">원본 값의 타입입니다.</typeparam>
        /// <typeparam name="K">변경할 값의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_mapper">map to k.</param>
        /// <returns>T => K로의 변경이 완료된 Observable을 반환합니다.</returns>
        public static Observable<K> Map<T, K>(this Observable<T> a_observable, Func<T, K> a_mapper)
        {
            // The mapper is stored, not called. It runs once for each value a subscription
            // receives, so a mapper with side effects repeats them for every subscriber.
            return new MapObservable<T, K>(a_observable, a_mapper);
        }
        /// <summary>
        /// 지정된 시간 간격동안 값이 들어올 경우에만 값을 반환합니다. (단위 : 초)
        /// </summary>
        /// <typeparam name="T">반환 시킬 값의 타입</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_span">지정된 시간 간격 => 초</param>
        /// <param name="a_filter">지정된 시간 간격의 필터 타입</param>
        /// <returns> 반환 시킬 값을 저장할 Observable을 반환합니다.</returns>
        public static Observable<T> TimeWindow<T>(this Observable<T> a_observable, TimeSpan a_span, TimeFilter a_filter)
        {
            // The span is compared with wall-clock gaps read from DateTime.Now. TimeFilter.OnRange
            // selects the within-span observer, and any other TimeFilter value selects the
            // at-least-span observer.
            return new TimeWindowObservable<T>(a_observable, a_span, a_filter);
        }
        /// <summary>
        /// 주어진 값을 a_length만큼 모아서 한번에 반환합니다.
        /// PS : 반환 값은 배열, 또는 List로 반환됩니다.
        /// </summary>
        /// <typeparam name="T">모아질 값의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_length">몇 개나 모을지 입니다.</param>
        /// <returns>모아진 T 값의 배열을 가진 Observable을 반환합니다.</returns>
        public static Observable<IList<T>> Buffer<T>(this Observable<T> a_observable, int a_length)
        {
            // Emits a copy of each full group of a_length values and never sends a partial group.
            // With a_length of zero nothing is ever emitted, because the count after an Add is at
            // least one. A negative a_length throws at Subscribe, when the inner List is created
            // with that capacity.
            return new BufferObservable<T>(a_observable, a_length);
        }

        /// <summary>
        /// 주어진 값을 a_length만큼 모으며, 단위 시간을 지정하여 단위 시간동안 들어오는 값만을 받아서 일정량의 값만 모을 수 있습니다.
        /// PS : 반환 값은 배열, 또는 List로 반환됩니다.
        /// </summary>
        /// <typeparam name="T">모아질 값의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_length">몇개나 모을지 입니다.</param>
        /// <param name="a_timeWindow">단위 시간 입니다.</param>
        /// <param name="a_mode">OutRange == 주어진 단위 시간보다 느리게 들어온것만, InRange == 주어진 시간보다 빠르게 들어온 것만</param>
        /// <returns>모아진 T값의 배열을 가진 Observable을 반환합니다.</returns>
        public static Observable<IList<T>> Buffer<T>(this Observable<T> a_observable, int a_length, TimeSpan a_timeWindow, BufferTimeFilter a_mode)
        {
            // The mode and the window are passed to the constructor in the reverse order of this
            // method's parameters, matching that constructor's signature.
            return new BufferObservable<T>(a_observable, a_length, a_mode, a_timeWindow);
        }

        /// <summary>
        /// 주어진 값만큼 무시합니다.
        /// </summary>
        /// <typeparam name="T">건너뛸 값의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_amount">지정된 횟수 만큼 건너뜁니다.</param>
        /// <returns></returns>
        public static Observable<T> Skip<T>(this Observable<T> a_observable, uint a_amount)
        {
            // A uint count rules out a negative skip. Zero passes every value.
            return new SkipObservable<T>(a_observable, a_amount);
        }
        /// <summary>
        /// 주어진 값이 false가 될 때 까지 무시합니다.
        /// </summary>
        /// <typeparam name="T">건너뛸 값의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_predicate">false가 될떄 까지 건너뜁니다.</param>
        /// <returns></returns>
        public static Observable<T> SkipWhile<T>(this Observable<T> a_observable, Predicate<T> a_predicate)
        {
            // The predicate is consulted only until it first returns false. After that, every
            // value passes without being tested.
            return new SkipWhileObservable<T>(a_observable, a_predicate);
        }
        /// <summary>
        /// 주어진 값이 true가 될 때 까지 무시합니다.
        /// </summary>
        /// <typeparam name="T">통과 시킬 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_predicate">true가 될때 까지 건너뜁니다.</param>
        /// <returns></returns>
        public static Observable<T> SkipUntil<T>(this Observable<T> a_observable, Predicate<T> a_predicate)
        {
            // The value that first satisfies the predicate is itself passed, along with everything
            // after it.
            return new SkipUntilObservable<T>(a_observable, a_predicate);
        }
        /// <summary>
        /// 주어진 값만큼 반환 시킵니다.
        /// </summary>
        /// <typeparam name="T">반환 시킬 값의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_amount">주어진 횟수 만큼 반환합니다.</param>
        /// <returns></returns>
        public static Observable<T> Take<T>(this Observable<T> a_observable, int a_amount)
        {
            // With a_amount of zero or less, nothing passes, because the inner counter starts at
            // or below zero.
            return new TakeObservable<T>(a_observable, a_amount);
        }
        /// <summary>
        /// 주어진 값이 false가 될 때 까지 반환 시킵니다.
        /// </summary>
        /// <typeparam name="T">반환 시킬 값의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_predicate">false가 될때 까지 반환 합니다.</param>
        /// <returns></returns>
        public static Observable<T> TakeWhile<T>(this Observable<T> a_observable, Predicate<T> a_predicate)
        {
            // The first value that fails the predicate ends the stream for this subscription,
            // although OnCompleted is still forwarded when it arrives.
            return new TakeWhileObservable<T>(a_observable, a_predicate);
        }
        /// <summary>
        /// 주어진 값이 true가 될 때 까지 반환 시킵니다.
        /// </summary>
        /// <typeparam name="T">반환 시킬 값의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <param name="a_predicate">true가 될때 까지 반환시킵니다.</param>
        /// <returns></returns>
        public static Observable<T> TakeUntil<T>(this Observable<T> a_observable, Predicate<T> a_predicate)
        {
            // The first value that satisfies the predicate is dropped, and so is everything after
            // it.
            return new TakeUntilObservable<T>(a_observable, a_predicate);
        }
        /// <summary>
        /// 가장 큰 값을 반환합니다.
        /// </summary>
        /// <typeparam name="T">값의 타입입니다. System.IComparable 인터페이스를 구현해야 합니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<T> Max<T>(this Observable<T> a_observable) where T : IComparable<T>
        {
            // Emits a running maximum rather than one value at the end: the first value, then each
            // later value that is strictly greater than all the values before it.
            return new MaxObservable<T>(a_observable);
        }
        /// <summary>
        /// 가장 작은 값을 반환합니다.
        /// </summary>
        /// <typeparam name="T">값의 타입입니다. System.IComparable 인터페이스를 구현해야 합니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<T> Min<T>(this Observable<T> a_observable) where T : IComparable<T>
        {
            // Running minimum, with the same rules as Max: the first value, then each strictly
            // smaller one.
            return new MinObservable<T>(a_observable);
        }

        /// <summary>
        /// 주어진 스트림을 모두 더합니다.
        /// </summary>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<double> Sum(this Observable<int> a_observable)
        {
            // Every scalar operator emits a double after each input value, starting from a running
            // total of zero. Int and float inputs are widened to double before the arithmetic.
            return new IntObservable(a_observable, ScalarObservable<int>.ScalarType.Add);
        }
        /// <summary>
        /// 주어진 스트림을 모두 더합니다.
        /// </summary>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<double> Sum(this Observable<float> a_observable)
        {
            // Float inputs are added to a double total, so the sum keeps double precision rather
            // than accumulating float rounding.
            return new FloatObservable(a_observable, ScalarObservable<float>.ScalarType.Add);
        }
        /// <summary>
        /// 주어진 스트림을 모두 더합니다.
        /// </summary>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<double> Sum(this Observable<double> a_observable)
        {
            return new DoubleObservable(a_observable, ScalarObservable<double>.ScalarType.Add);
        }

        /// <summary>
        /// 주어진 스트림을 빼냅니다.
        /// </summary>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<double> Subtraction(this Observable<int> a_observable)
        {
            // Subtracts each value from a total that starts at zero. Inputs 3 then 2 emit -3, then
            // -5.
            return new IntObservable(a_observable, ScalarObservable<int>.ScalarType.Sub);
        }
        /// <summary>
        /// 주어진 스트림을 빼냅니다.
        /// </summary>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<double> Subtraction(this Observable<float> a_observable)
        {
            return new FloatObservable(a_observable, ScalarObservable<float>.ScalarType.Sub);
        }
        /// <summary>
        /// 주어진 스트림을 빼냅니다.
        /// </summary>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<double> Subtraction(this Observable<double> a_observable)
        {
            return new DoubleObservable(a_observable, ScalarObservable<double>.ScalarType.Sub);
        }
        /// <summary>
        /// 스트림의 평균을 구합니다.
        /// </summary>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<double> Average(this Observable<int> a_observable)
        {
            // Emits the mean so far after each value. Inputs 2, 4, 9 emit 2, 3, 5, and the
            // division is done in double so int inputs are not truncated.
            return new IntObservable(a_observable, ScalarObservable<int>.ScalarType.Average);
        }
        /// <summary>
        /// 스트림의 평균을 구합니다.
        /// </summary>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<double> Average(this Observable<float> a_observable)
        {
            return new FloatObservable(a_observable, ScalarObservable<float>.ScalarType.Average);
        }
        /// <summary>
        /// 스트림의 평균을 구합니다.
        /// </summary>
        /// <param name="a_observable"></param>
        /// <returns></returns>
        public static Observable<double> Average(this Observable<double> a_observable)
        {
            return new DoubleObservable(a_observable, ScalarObservable<double>.ScalarType.Average);
        }

        /// <summary>
        /// 컴포넌트를 가지고 있는 오브젝트에서 컴포넌트를 가져옵니다.
        /// </summary>
        /// <typeparam name="T">Component의 타입입니다.</typeparam>
        /// <typeparam name="K">가져올 컴포넌트의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <returns>컴포넌트 형이 변환된 Observable</returns>
        public static Observable<K> TakeComponent<T, K>(this Observable<T> a_observable) where T : UnityEngine.Component
        {
            // Looks up K on the game object that owns each incoming component, so the result can
            // be a different component on that same object.
            return new MapObservable<T, K>(a_observable, a_component => a_component.gameObject.GetComponent<K>());
        }

        /// <summary>
        /// 게임 오브젝트에서 컴포넌트를 가져옵니다.
        /// </summary>
        /// <typeparam name="T">가져올 컴포넌트의 타입입니다.</typeparam>
        /// <param name="a_observable"></param>
        /// <returns>컴포넌트가 변환된 Observable</returns>
        public static Observable<T> TakeComponent<T>(this Observable<UnityEngine.GameObject> a_observable) where T : UnityEngine.Component
        {
            // Each incoming GameObject is mapped to its component of type T through the general
            // map operator.
            return new MapObservable<UnityEngine.GameObject, T>(a_observable, a_object => a_object.GetComponent<T>());
        }

        /// <summary>
        /// Holds the filter. The inner observer reads it through its parent reference, so one
        /// predicate instance serves every subscription.
        /// </summary>
        private class WhereObservable<T> : Observable<T>
        {
            private readonly Observable<T> m_parent;
            private readonly Predicate<T> m_filter;
            public WhereObservable(Observable<T> a_parent, Predicate<T> a_filter)
            {
                m_parent = a_parent;
                m_filter = a_filter;
            }

            public IDisposable Subscribe(Observer<T> a_observer)
            {
                // A new WhereObserver is created per subscription and wraps the downstream
                // observer. The source's subscription handle is returned unchanged.
                return m_parent.Subscribe(new WhereObserver<T>(this, a_observer));
            }

            private class WhereObserver<T1> : Observer<T1>
            {
                private WhereObservable<T1> m_parent;
                private Observer<T1> m_listener;
                public WhereObserver(WhereObservable<T1> a_parent, Observer<T1> a_listener)
                {
                    m_parent = a_parent;
                    m_listener = a_listener;
                }
                public void OnNext(T1 a_value)
                {
                    // Values that fail the filter are dropped silently, and nothing is sent
                    // downstream for them.
                    if (m_parent.m_filter(a_value))
                    {
                        m_listener.OnNext(a_value);
                    }
                }
                public void OnCompleted()
                {
                    m_listener.OnCompleted();
                }
            }
        }

        /// <summary>
        /// Converts each value from T to K. The downstream observer receives only mapped values,
        /// never the originals.
        /// </summary>
        private class MapObservable<T, K> : Observable<K>
        {
            private readonly Observable<T> m_parent;
            private readonly Func<T, K> m_map;
            public MapObservable(Observable<T> a_parent, Func<T, K> a_map)
            {
                m_parent = a_parent;
                m_map = a_map;
            }

            public IDisposable Subscribe(Observer<K> a_observer)
            {
                return m_parent.Subscribe(new MapObserver<T, K>(this, a_observer));
            }

            private class MapObserver<T2, T3> : Observer<T2>
            {
                private MapObservable<T2, T3> m_parent;
                private Observer<T3> m_listener;
                public MapObserver(MapObservable<T2, T3> a_parent, Observer<T3> a_listener)
                {
                    m_parent = a_parent;
                    m_listener = a_listener;
                }
                public void OnNext(T2 a_value)
                {
                    // The mapper runs before forwarding. An exception it throws propagates back to
                    // whoever called OnNext on this observer, and the value is not forwarded.
                    T3 convertValue = m_parent.m_map(a_value);
                    m_listener.OnNext(convertValue);
                }
                public void OnCompleted()
                {
                    m_listener.OnCompleted();
                }
            }
        }

        /// <summary>
        /// Passes or drops values by the time elapsed since a reference moment, and reads the clock
        /// at subscription and at each value.
        /// </summary>
        private class TimeWindowObservable<T> : Observable<T>
        {
            private readonly Observable<T> m_parent;
            private readonly TimeSpan m_interval;
            private readonly TimeFilter m_timeFilter;

            public TimeWindowObservable(Observable<T> a_parent, TimeSpan a_interval, TimeFilter a_timeFilter)
            {
                m_parent = a_parent;
                m_interval = a_interval;
                m_timeFilter = a_timeFilter;
            }
            public IDisposable Subscribe(Observer<T> a_observer)
            {
                // Any TimeFilter other than OnRange falls to the default branch, which selects the
                // at-least-interval observer.
                switch (m_timeFilter)
                {
                    case TimeFilter.OnRange:
                        return m_parent.Subscribe(new OnRangeObserver<T>(this, a_observer));
                    default:
                        return m_parent.Subscribe(new OutRangeObserver<T>(this, a_observer));
                }
            }

            private abstract class TimeObserver<T1> : Observer<T1>
            {
                protected readonly TimeWindowObservable<T1> m_parent;
                protected readonly Observer<T1> m_observer;
                /// <summary>
                /// Reference timestamp. It starts at subscription time, so the first value's gap is
                /// measured from Subscribe, not from an earlier value.
                /// </summary>
                protected DateTime m_currentTime;
                protected TimeObserver(TimeWindowObservable<T1> a_parent, Observer<T1> a_observer)
                {
                    m_parent = a_parent;
                    m_observer = a_observer;
                    m_currentTime = DateTime.Now;
                }

                public abstract void OnNext(T1 a_value);

                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }

            private class OnRangeObserver<T1> : TimeObserver<T1>
            {
                public OnRangeObserver(TimeWindowObservable<T1> a_parent, Observer<T1> a_observer) : base(a_parent, a_observer)
                {
                }

                public override void OnNext(T1 a_value)
                {
                    // Passes only values that arrive no later than the interval after the previous
                    // value.
                    if ((DateTime.Now - m_currentTime) <= m_parent.m_interval)
                    {
                        m_observer.OnNext(a_value);
                    }
                    // The clock is reset for every value, whether it passed or not, so a steady
                    // fast stream keeps passing. A long pause fails only the next value. With 1s:
                    // values at 0.5s, 0.8s, 2.5s, 2.9s pass, pass, fail, pass.
                    m_currentTime = DateTime.Now;
                }
            }
            private class OutRangeObserver<T1> : TimeObserver<T1>
            {
                public OutRangeObserver(TimeWindowObservable<T1> a_parent, Observer<T1> a_observer) : base(a_parent, a_observer)
                {
                }

                public override void OnNext(T1 a_value)
                {
                    // Passes only values that arrive at least the interval after the last passed
                    // value, acting as a throttle.
                    if ((DateTime.Now - m_currentTime) >= m_parent.m_interval)
                    {
                        m_observer.OnNext(a_value);
                        // The clock is reset only on emission, so dropped values do not extend the
                        // wait. With 1s: values at 0.5s, 1.2s, 1.5s, 2.3s drop, pass, drop, pass.
                        m_currentTime = DateTime.Now;
                    }
                }
            }
        }
        /// <summary>
        /// Groups values into arrays of m_length. The mode decides whether time gaps between values
        /// can break a group.
        /// </summary>
        private class BufferObservable<T> : Observable<IList<T>>
        {
            private readonly int m_length;
            private readonly TimeSpan m_timeWindow;
            /// <summary>
            /// Idle is the initial value, so the two-argument constructor, which never sets the
            /// mode, produces plain counting buffers.
            /// </summary>
            private readonly BufferTimeFilter m_mode = BufferTimeFilter.Idle;
            private readonly Observable<T> m_parent;
            public BufferObservable(Observable<T> a_parent, int a_length)
            {
                m_parent = a_parent;
                m_length = a_length;
            }
            /// <summary>
            /// Only this constructor sets m_timeWindow. Otherwise it stays TimeSpan.Zero and is not
            /// read, since Idle mode ignores time.
            /// </summary>
            public BufferObservable(Observable<T> a_parent, int a_length, BufferTimeFilter a_mode, TimeSpan a_timeWindow)
            {
                m_mode = a_mode;
                m_parent = a_parent;
                m_length = a_length;
                m_timeWindow = a_timeWindow;
            }
            public IDisposable Subscribe(Observer<IList<T>> a_observer)
            {
                // Any mode other than Idle or OnRange falls to the default branch and gets the
                // time-out buffer.
                switch (m_mode)
                {
                    case BufferTimeFilter.Idle:
                        return m_parent.Subscribe(new BufferObserver<T>(this, a_observer));
                    case BufferTimeFilter.OnRange:
                        return m_parent.Subscribe(new BufferTimeInObserver<T>(this, a_observer));
                    default:
                        return m_parent.Subscribe(new BufferTimeOutObserver<T>(this, a_observer));
                }
            }

            /// <summary>
            /// Count-only buffer and base class of the time-filtered buffers. Subclasses reuse its
            /// list, parent and downstream fields and its OnCompleted.
            /// </summary>
            private class BufferObserver<T1> : Observer<T1>
            {

                protected readonly List<T1> m_buffer;
                protected readonly BufferObservable<T1> m_parent;
                protected readonly Observer<IList<T1>> m_observer;
                public BufferObserver(BufferObservable<T1> a_parent, Observer<IList<T1>> a_observer)
                {
                    m_parent = a_parent;
                    // The capacity is set to the group size. A negative length throws here, during
                    // Subscribe.
                    m_buffer = new List<T1>(m_parent.m_length);
                    m_observer = a_observer;
                }
                public virtual void OnNext(T1 a_value)
                {

                    m_buffer.Add(a_value);
                    // An equality test is enough because the list is cleared on every match. For a
                    // positive length, Count never exceeds m_length.
                    if (m_buffer.Count == m_parent.m_length)
                    {
                        // ToArray copies, so clearing the list on the next line does not empty the
                        // array already handed downstream.
                        m_observer.OnNext(m_buffer.ToArray());
                        m_buffer.Clear();
                    }
                }

                /// <summary>
                /// Values still waiting in the buffer are not sent before completion.
                /// </summary>
                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }

            private class BufferTimeInObserver<T1> : BufferObserver<T1>
            {
                private DateTime m_time;
                public BufferTimeInObserver(BufferObservable<T1> a_parent, Observer<IList<T1>> a_observer) : base(a_parent, a_observer)
                {
                    // The first value's gap is measured from subscription time.
                    m_time = DateTime.Now;
                }

                public override void OnNext(T1 a_value)
                {
                    // A value arriving within the window of the previous one extends the current
                    // run.
                    if ((DateTime.Now - m_time) <= m_parent.m_timeWindow)
                    {
                        m_buffer.Add(a_value);
                    }
                    else
                    {
                        // A gap longer than the window discards the partial run and starts a new
                        // run with this value, which is kept. With length 3 and a 1s window,
                        // values a to e at 0.2s, 0.5s, 2.0s, 2.3s, 2.8s give [a], [a,b], then [c],
                        // [c,d], and [c,d,e], which is emitted.
                        m_buffer.Clear();
                        m_buffer.Add(a_value);
                    }
                    if (m_buffer.Count == m_parent.m_length)
                    {
                        m_observer.OnNext(m_buffer.ToArray());
                        m_buffer.Clear();
                    }
                    // The timestamp moves on every value, so the gap is always measured between
                    // consecutive inputs, whether or not a run was reset.
                    m_time = DateTime.Now;
                }
            }
            private class BufferTimeOutObserver<T1> : BufferObserver<T1>
            {
                private DateTime m_time;
                public BufferTimeOutObserver(BufferObservable<T1> a_parent, Observer<IList<T1>> a_observer) : base(a_parent, a_observer)
                {
                    // The first value is judged against the time since subscription.
                    m_time = DateTime.Now;
                }

                public override void OnNext(T1 a_value)
                {
                    // Mirror of the in-range buffer: only a value at least the window after the
                    // previous input grows the run.
                    if ((DateTime.Now - m_time) >= m_parent.m_timeWindow)
                    {
                        m_buffer.Add(a_value);
                    }
                    else
                    {
                        // A value that comes too quickly resets the run to just itself. An emitted
                        // group is therefore that value followed by m_length - 1 values, each at
                        // least the window after its predecessor.
                        m_buffer.Clear();
                        m_buffer.Add(a_value);
                    }

                    if (m_buffer.Count == m_parent.m_length)
                    {
                        m_observer.OnNext(m_buffer.ToArray());
                        m_buffer.Clear();
                    }
                    // The timestamp is updated after every input, including inputs that caused a
                    // reset.
                    m_time = DateTime.Now;
                }
            }
        }

        private class SkipObservable<T> : Observable<T>
        {
            private readonly uint m_amount;
            private readonly Observable<T> m_observable;
            public SkipObservable(Observable<T> a_observable, uint a_amount)
            {
                m_observable = a_observable;
                m_amount = a_amount;
            }
            public IDisposable Subscribe(Observer<T> a_observer)
            {
                // The count is copied into the inner observer, so each subscription skips its own
                // first values independently.
                return m_observable.Subscribe(new SkipObserver<T>(m_amount, a_observer));
            }

            private class SkipObserver<T1> : Observer<T1>
            {
                private uint m_amount;
                private readonly SkipObservable<T1> m_parent;
                private readonly Observer<T1> m_observer;

                public SkipObserver(uint a_amount, Observer<T1> a_observer)
                {
                    m_amount = a_amount;
                    m_observer = a_observer;
                }
                public void OnNext(T1 a_value)
                {
                    if (m_amount > 0)
                    {
                        // Decrements until it reaches zero, then everything passes. With amount 2,
                        // inputs a, b, c, d give c, d.
                        m_amount--;
                    }
                    else
                    {
                        m_observer.OnNext(a_value);
                    }
                }

                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }
        }

        private class SkipWhileObservable<T> : Observable<T>
        {
            private readonly Predicate<T> m_predicate;
            private readonly Observable<T> m_observable;
            public SkipWhileObservable(Observable<T> a_observable, Predicate<T> a_predicate)
            {
                m_predicate = a_predicate;
                m_observable = a_observable;
            }
            public IDisposable Subscribe(Observer<T> a_observer)
            {
                return m_observable.Subscribe(new SkipWhileObserver<T>(a_observer, this));
            }

            private class SkipWhileObserver<T1> : Observer<T1>
            {
                private readonly Observer<T1> m_observer;
                private readonly SkipWhileObservable<T1> m_skipWhile;
                /// <summary>
                /// Starts in skipping mode. It can only ever change from true to false.
                /// </summary>
                private bool m_skip = true;
                public SkipWhileObserver(Observer<T1> a_observer, SkipWhileObservable<T1> a_skipWhile)
                {
                    m_observer = a_observer;
                    m_skipWhile = a_skipWhile;
                }
                public void OnNext(T1 a_value)
                {
                    // Once the predicate returns false, m_skip stays false and the predicate is
                    // not called again, so later values that would satisfy it still pass. With x <
                    // 3: inputs 1, 2, 5, 1 give 5, 1.
                    m_skip = m_skip ? m_skipWhile.m_predicate(a_value) : m_skip;
                    if (!m_skip)
                    {
                        m_observer.OnNext(a_value);
                    }
                }

                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }
        }

        private class SkipUntilObservable<T> : Observable<T>
        {
            private readonly Predicate<T> m_predicate;
            private readonly Observable<T> m_observable;
            public SkipUntilObservable(Observable<T> a_observable, Predicate<T> a_predicate)
            {
                m_predicate = a_predicate;
                m_observable = a_observable;
            }
            public IDisposable Subscribe(Observer<T> a_observer)
            {
                return m_observable.Subscribe(new SkipUntilObserver<T>(a_observer, this));
            }

            private class SkipUntilObserver<T1> : Observer<T1>
            {
                /// <summary>
                /// Starts false. It turns true at the first match and never turns back.
                /// </summary>
                private bool m_notify;
                private readonly Observer<T1> m_observer;
                private readonly SkipUntilObservable<T1> m_skipUntil;

                public SkipUntilObserver(Observer<T1> a_observer, SkipUntilObservable<T1> a_skipUntil)
                {
                    m_observer = a_observer;
                    m_skipUntil = a_skipUntil;
                }
                public void OnNext(T1 a_value)
                {
                    // The short-circuit stops calling the predicate once it has matched, and the
                    // matching value itself passes. With x > 3: inputs 1, 5, 2 give 5, 2.
                    m_notify = m_notify || m_skipUntil.m_predicate(a_value);
                    if (m_notify)
                    {
                        m_observer.OnNext(a_value);
                    }
                }

                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }
        }

        private class TakeObservable<T> : Observable<T>
        {
            private readonly int m_amount;
            private readonly Observable<T> m_observable;
            public TakeObservable(Observable<T> a_observable, int a_amount)
            {
                m_observable = a_observable;
                m_amount = a_amount;
            }
            public IDisposable Subscribe(Observer<T> a_observer)
            {
                // Each subscription gets its own copy of the count, so several subscribers can
                // each take the full amount.
                return m_observable.Subscribe(new TakeObserver<T>(m_amount, a_observer));
            }

            private class TakeObserver<T1> : Observer<T1>
            {
                private int m_amount;
                private readonly Observer<T1> m_observer;
                public TakeObserver(int a_amount, Observer<T1> a_observer)
                {
                    m_amount = a_amount;
                    m_observer = a_observer;
                }
                public void OnNext(T1 a_value)
                {
                    // With amount 3, the first three values pass. Later values are dropped, but
                    // OnCompleted still reaches downstream.
                    if (m_amount > 0)
                    {
                        m_amount--;
                        m_observer.OnNext(a_value);
                    }
                }

                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }
        }

        private class TakeWhileObservable<T> : Observable<T>
        {
            private readonly Predicate<T> m_predicate;
            private readonly Observable<T> m_observable;
            public TakeWhileObservable(Observable<T> a_observable, Predicate<T> a_predicate)
            {
                m_predicate = a_predicate;
                m_observable = a_observable;
            }
            public IDisposable Subscribe(Observer<T> a_observer)
            {
                return m_observable.Subscribe(new TakeWhileObserver<T>(a_observer, this));
            }

            private class TakeWhileObserver<T1> : Observer<T1>
            {
                private readonly Observer<T1> m_observer;
                private readonly TakeWhileObservable<T1> m_takeWhile;
                /// <summary>
                /// Starts true. The first failing value sets it to false for good.
                /// </summary>
                private bool m_take = true;
                public TakeWhileObserver(Observer<T1> a_observer, TakeWhileObservable<T1> a_takeWhile)
                {
                    m_observer = a_observer;
                    m_takeWhile = a_takeWhile;
                }
                public void OnNext(T1 a_value)
                {
                    // After the first failing value, everything later is dropped, including values
                    // that would pass, and the failing value is dropped too. With x < 3: inputs 1,
                    // 2, 5, 1 give 1, 2.
                    if (m_take)
                    {
                        m_take = m_takeWhile.m_predicate(a_value);
                        if (m_take)
                        {
                            m_observer.OnNext(a_value);
                        }
                    }
                }

                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }
        }

        private class TakeUntilObservable<T> : Observable<T>
        {
            private readonly Predicate<T> m_predicate;
            private readonly Observable<T> m_observable;
            public TakeUntilObservable(Observable<T> a_observable, Predicate<T> a_predicate)
            {
                m_predicate = a_predicate;
                m_observable = a_observable;
            }
            public IDisposable Subscribe(Observer<T> a_observer)
            {
                return m_observable.Subscribe(new TakeUntilObserver<T>(a_observer, this));
            }

            private class TakeUntilObserver<T1> : Observer<T1>
            {
                private bool m_skip;
                private readonly Observer<T1> m_observer;
                private readonly TakeUntilObservable<T1> m_takeUntil;
                public TakeUntilObserver(Observer<T1> a_observer, TakeUntilObservable<T1> a_takeUntil)
                {
                    m_observer = a_observer;
                    m_takeUntil = a_takeUntil;
                }
                public void OnNext(T1 a_value)
                {
                    // The opposite of SkipUntil: the first matching value and everything after it
                    // are dropped. With x > 3: inputs 1, 5, 2 give 1.
                    m_skip = m_skip || m_takeUntil.m_predicate(a_value);
                    if (m_skip)
                    {
                        return;
                    }
                    m_observer.OnNext(a_value);
                }

                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }
        }

        private class MaxObservable<T> : Observable<T> where T : IComparable<T>
        {
            private readonly Observable<T> m_observable;
            public MaxObservable(Observable<T> a_observable)
            {
                m_observable = a_observable;
            }
            public IDisposable Subscribe(Observer<T> a_observer)
            {
                return m_observable.Subscribe(new MaxObserver<T>(a_observer));
            }

            private class MaxObserver<T1> : Observer<T1> where T1 : IComparable<T1>
            {
                private T1 m_max;
                /// <summary>
                /// A separate flag is needed because default(T1) can be a real value. Starting the
                /// comparison from 0 for int would hide a stream of only negative numbers.
                /// </summary>
                private bool m_hasValue;
                private readonly Observer<T1> m_observer;
                public MaxObserver(Observer<T1> a_observer)
                {
                    m_observer = a_observer;
                }
                public void OnNext(T1 a_value)
                {
                    // The strict comparison means values equal to the current maximum are not
                    // re-emitted. Inputs 3, 1, 5, 5, 4 emit 3, 5.
                    if (!m_hasValue || a_value.CompareTo(m_max) > 0)
                    {
                        m_hasValue = true;
                        m_max = a_value;
                        m_observer.OnNext(a_value);
                    }
                }

                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }
        }

        private class MinObservable<T> : Observable<T> where T : IComparable<T>
        {
            private readonly Observable<T> m_observable;
            public MinObservable(Observable<T> a_observable)
            {
                m_observable = a_observable;
            }
            public IDisposable Subscribe(Observer<T> a_observer)
            {
                return m_observable.Subscribe(new MinObserver<T>(a_observer));
            }

            private class MinObserver<T1> : Observer<T1> where T1 : IComparable<T1>
            {
                private T1 m_min;
                /// <summary>
                /// Same role as in MaxObserver: the first value is always accepted, whatever
                /// default(T1) is.
                /// </summary>
                private bool m_hasValue;
                private readonly Observer<T1> m_observer;
                public MinObserver(Observer<T1> a_observer)
                {
                    m_observer = a_observer;
                }
                public void OnNext(T1 a_value)
                {
                    // Strictly smaller values only. Inputs 3, 5, 1, 1, 2 emit 3, 1.
                    if (!m_hasValue || a_value.CompareTo(m_min) < 0)
                    {
                        m_hasValue = true;
                        m_min = a_value;
                        m_observer.OnNext(a_value);
                    }
                }

                public void OnCompleted()
                {
                    m_observer.OnCompleted();
                }
            }
        }

        /// <summary>
        /// Holds the source and the requested operation. Each concrete subclass decides which
        /// observer type matches its element type, and every observer emits a double.
        /// </summary>
        private abstract class ScalarObservable<T> : Observable<double>
        {
            protected readonly Observable<T> m_observable;

            /// <summary>
            /// The observer reads this value once, at subscription, to choose the per-value
            /// arithmetic.
            /// </summary>
            public enum ScalarType
            {
                Add,
                Sub,
                Average,
            }

            protected ScalarObservable(Observable<T> a_observable, ScalarType a_scalarType)
            {
                m_observable = a_observable;
                Type = a_scalarType;
            }

            public ScalarType Type { get; private set; }

            public abstract IDisposable Subscribe(Observer<double> a_observer);
        }

        private class IntObservable : ScalarObservable<int>
        {
            public IntObservable(Observable<int> a_observable, ScalarType a_scalarType) : base(a_observable, a_scalarType)
            {
            }

            public override IDisposable Subscribe(Observer<double> a_observer)
            {
                return m_observable.Subscribe(new IntObserver(a_observer, this));
            }
        }

        private class FloatObservable : ScalarObservable<float>
        {
            public FloatObservable(Observable<float> a_observable, ScalarType a_scalarType) : base(a_observable, a_scalarType)
            {
            }

            public override IDisposable Subscribe(Observer<double> a_observer)
            {
                return m_observable.Subscribe(new FloatObserver(a_observer, this));
            }
        }
        private class DoubleObservable : ScalarObservable<double>
        {
            public DoubleObservable(Observable<double> a_observable, ScalarType a_scalarType) : base(a_observable, a_scalarType)
            {
            }

            public override IDisposable Subscribe(Observer<double> a_observer)
            {
                return m_observable.Subscribe(new DoubleObserver(a_observer, this));
            }
        }

        /// <summary>
        /// Per-subscription accumulator. It keeps the running total and count, while subclasses
        /// supply the arithmetic for their element type.
        /// </summary>
        private abstract class ScalarObserver<Tobs> : Observer<Tobs>
        {
            /// <summary>
            /// Incremented only by the averaging path. The long type leaves room for very long
            /// streams.
            /// </summary>
            private long m_count;
            /// <summary>
            /// Starts at 0.0, the base for sums, differences and the averaged total.
            /// </summary>
            private double m_result;
            private readonly Observer<double> m_observer;
            private readonly Action<Tobs> m_internalOnNext;

            protected ScalarObserver(Observer<double> a_observer, ScalarObservable<Tobs> a_observable)
            {
                m_observer = a_observer;
                // The operation is chosen once per subscription, so each value costs a single
                // delegate call. Any type other than Add or Sub gets Average.
                if (a_observable.Type == ScalarObservable<Tobs>.ScalarType.Add)
                {
                    m_internalOnNext = AddOnNext;
                }
                else if (a_observable.Type == ScalarObservable<Tobs>.ScalarType.Sub)
                {
                    m_internalOnNext = SubOnNext;
                }
                else
                {
                    m_internalOnNext = AvgOnNext;
                }
            }

            protected abstract double Add(double a_op1, Tobs a_op2);
            protected abstract double Sub(double a_op1, Tobs a_op2);
            protected abstract double Average(double a_total, long a_count);

            private void AddOnNext(Tobs a_value)
            {
                m_result = Add(m_result, a_value);
                // The running total itself is emitted, so downstream sees every partial sum, not
                // only a final one.
                m_observer.OnNext(m_result);
            }
            private void SubOnNext(Tobs a_value)
            {
                m_result = Sub(m_result, a_value);
                m_observer.OnNext(m_result);
            }
            private void AvgOnNext(Tobs a_value)
            {
                // The count is incremented before dividing, so the divisor is at least 1 and never
                // zero.
                ++m_count;
                // Averaging reuses the element type's Add on the running total, then divides a
                // copy. m_result stays the raw sum.
                m_result = Add(m_result, a_value);
                double result = Average(m_result, m_count);
                m_observer.OnNext(result);
            }

            public virtual void OnNext(Tobs a_value)
            {
                // Dispatches to the operation chosen in the constructor.
                m_internalOnNext(a_value);
            }
            public void OnCompleted()
            {
                m_observer.OnCompleted();
            }
        }

        private class IntObserver : ScalarObserver<int>
        {
            public IntObserver(Observer<double> a_observer, ScalarObservable<int> a_observable) : base(a_observer, a_observable)
            {
            }
            protected override double Add(double a_total, int a_newValue)
            {
                // The int is widened to double, so a total beyond int range does not wrap around.
                return a_total + a_newValue;
            }
            protected override double Sub(double a_total, int a_newValue)
            {
                return a_total - a_newValue;
            }
            protected override double Average(double a_total, long a_count)
            {
                // a_total is a double, so the division is floating point. A total of 5 over 2
                // values gives 2.5, not 2.
                return a_total / a_count;
            }
        }

        private class FloatObserver : ScalarObserver<float>
        {
            public FloatObserver(Observer<double> a_observer, ScalarObservable<float> a_observable) : base(a_observer, a_observable)
            {
            }

            protected override double Add(double a_total, float a_newValue)
            {
                // The float is widened to double before adding, so the total is held in double
                // precision.
                return a_total + a_newValue;
            }
            protected override double Sub(double a_total, float a_newValue)
            {
                return a_total - a_newValue;
            }
            protected override double Average(double a_total, long a_count)
            {
                return a_total / a_count;
            }
        }

        private class DoubleObserver : ScalarObserver<double>
        {
            public DoubleObserver(Observer<double> a_observer, ScalarObservable<double> a_observable) : base(a_observer, a_observable)
            {
            }

            protected override double Sub(double a_op1, double a_op2)
            {
                // Same arithmetic as the other element types, with no widening needed.
                return a_op1 - a_op2;
            }

            protected override double Add(double a_op1, double a_op2)
            {
                return a_op1 + a_op2;
            }

            protected override double Average(double a_sum, long a_count)
            {
                return a_sum / a_count;
            }
        }
    }
}
