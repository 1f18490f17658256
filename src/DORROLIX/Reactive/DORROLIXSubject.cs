using System;
using System.Collections.Generic;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// Passes each OnNext on to every current subscriber. Subscribing twice gives two separate
    /// subscriptions, each ended by its own handle.
    /// </summary>
    public class DORROLIXSubject : ISubject
    {
        private readonly List<Subscription> m_subscriptions = new List<Subscription>();

        /// <summary>
        /// Walks a copy of the subscriptions, so an observer may unsubscribe, or subscribe another,
        /// while it is being told; the change counts from the next call.
        /// </summary>
        public void OnNext()
        {
            var l_subscriptions = m_subscriptions.ToArray();
            for (int i = 0; i < l_subscriptions.Length; i++)
            {
                l_subscriptions[i].Listener.OnNext();
            }
        }

        /// <summary>
        /// Every observer hears the completion, and then all of them are dropped; the subject
        /// itself stays usable.
        /// </summary>
        public void OnCompleted()
        {
            var l_subscriptions = m_subscriptions.ToArray();
            for (int i = 0; i < l_subscriptions.Length; i++)
            {
                l_subscriptions[i].Listener.OnCompleted();
            }
            m_subscriptions.Clear();
        }

        /// <summary>
        /// Disposing the returned handle more than once does nothing after the first time.
        /// </summary>
        public IDisposable Subscribe(Observer a_observer)
        {
            var l_subscription = new Subscription(this, a_observer);
            m_subscriptions.Add(l_subscription);
            return l_subscription;
        }

        private class Subscription : IDisposable
        {
            private DORROLIXSubject m_parent;
            public readonly Observer Listener;

            public Subscription(DORROLIXSubject a_parent, Observer a_observer)
            {
                m_parent = a_parent;
                Listener = a_observer;
            }

            public void Dispose()
            {
                if (m_parent == null)
                {
                    return;
                }

                m_parent.m_subscriptions.Remove(this);
                m_parent = null;
            }
        }
    }

    /// <summary>
    /// The same as above, with a value passed to each observer.
    /// </summary>
    public class DORROLIXSubject<T> : ISubject<T>, IDisposable
    {
        private readonly List<Subscription> m_subscriptions = new List<Subscription>();

        public void OnNext(T a_value)
        {
            var l_subscriptions = m_subscriptions.ToArray();
            for (int i = 0; i < l_subscriptions.Length; i++)
            {
                l_subscriptions[i].Listener.OnNext(a_value);
            }
        }

        public void OnCompleted()
        {
            var l_subscriptions = m_subscriptions.ToArray();
            for (int i = 0; i < l_subscriptions.Length; i++)
            {
                l_subscriptions[i].Listener.OnCompleted();
            }
            m_subscriptions.Clear();
        }

        public IDisposable Subscribe(Observer<T> a_observer)
        {
            var l_subscription = new Subscription(this, a_observer);
            m_subscriptions.Add(l_subscription);
            return l_subscription;
        }

        public void Dispose()
        {
            m_subscriptions.Clear();
        }

        private class Subscription : IDisposable
        {
            private DORROLIXSubject<T> m_parent;
            public readonly Observer<T> Listener;

            public Subscription(DORROLIXSubject<T> a_parent, Observer<T> a_observer)
            {
                m_parent = a_parent;
                Listener = a_observer;
            }

            public void Dispose()
            {
                if (m_parent == null)
                {
                    return;
                }

                m_parent.m_subscriptions.Remove(this);
                m_parent = null;
            }
        }
    }
}
