using System;
using System.Collections.Generic;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// Holds one value and tells its subscribers when it changes. Normalizers run on every
    /// incoming value, in the order they were added, before it is compared and stored.
    /// </summary>
    public class DORROLIXObservableProperty<T> : IObservableProperty<T>
    {
        private T m_value;
        private bool m_isDisposed;
        private readonly DORROLIXSubject<T> m_subject = new DORROLIXSubject<T>();
        private readonly List<Constraint> m_constraints = new List<Constraint>();

        public bool IsDisposed => m_isDisposed;

        /// <summary>
        /// Setting a value equal to the current one, after normalizing, stores nothing and sends
        /// nothing.
        /// </summary>
        public T Value
        {
            get => m_value;
            set
            {
                ApplyConstraints(ref value);
                if (EqualityComparer<T>.Default.Equals(m_value, value))
                {
                    return;
                }

                m_value = value;
                m_subject.OnNext(value);
            }
        }

        public void ForceValueAndNotify(T a_value)
        {
            ApplyConstraints(ref a_value);
            m_value = a_value;
            m_subject.OnNext(a_value);
        }

        /// <summary>
        /// Subscribers hear only later values; the current one is not sent at subscribe time.
        /// </summary>
        public IDisposable Subscribe(Observer<T> a_observer) => m_subject.Subscribe(a_observer);

        /// <summary>
        /// The current value is left as it is; the normalizer applies from the next value on.
        /// </summary>
        public IDisposable AddConstraint(Normalize<T> a_normalizer)
        {
            var l_constraint = new Constraint(this, a_normalizer);
            m_constraints.Add(l_constraint);
            return l_constraint;
        }

        /// <summary>
        /// Subscribers hear OnCompleted and are dropped; later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_isDisposed)
            {
                return;
            }

            m_isDisposed = true;
            m_subject.OnCompleted();
        }

        private void ApplyConstraints(ref T a_value)
        {
            for (int i = 0; i < m_constraints.Count; i++)
            {
                m_constraints[i].Normalizer(ref a_value);
            }
        }

        private class Constraint : IDisposable
        {
            private DORROLIXObservableProperty<T> m_parent;
            public readonly Normalize<T> Normalizer;

            public Constraint(DORROLIXObservableProperty<T> a_parent, Normalize<T> a_normalizer)
            {
                m_parent = a_parent;
                Normalizer = a_normalizer;
            }

            public void Dispose()
            {
                if (m_parent == null)
                {
                    return;
                }

                m_parent.m_constraints.Remove(this);
                m_parent = null;
            }
        }
    }
}
