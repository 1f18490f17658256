using System;
using System.Collections.Generic;
using UnityEngine;

namespace DORROLIX.Reactive
{
    /// <summary>
    /// Every asset forwards to one static broker, so all broker assets share the same events.
    /// </summary>
    [CreateAssetMenu(fileName = "Master Message Broker", menuName = "Asset Variable/Master Message Broker")]
    public class DORROLIXMessageBroker : ScriptableObject, IMessageBroker, IDisposable
    {
        public void Publish<T>(object a_eventId, T a_message) => Default.Publish(a_eventId, a_message);
        public IEventSetter Receive(object a_eventId) => Default.Receive(a_eventId);
        public void Dispose() => Default.Dispose();


        /// <summary>
        /// Static, so subjects persist for the app domain, not for an asset.
        /// </summary>
        private static readonly InternalBroker Default = new InternalBroker();
        private class InternalBroker : IMessageBroker
        {
            private bool m_isDisposed;
            private readonly Dictionary<object, object> m_subjects = new Dictionary<object, object>();
            
            /// <summary>
            /// Publishing an id that no receiver has requested is dropped; a message of the wrong
            /// type throws.
            /// </summary>
            public void Publish<T>(object a_eventId, T a_message)
            {
                if (m_isDisposed) return;

                object subjectObject;
                //si se obtiene exitosamente el valor que corresponde a la key del Diccionario.
                if (m_subjects.TryGetValue(a_eventId, out subjectObject) == false) 
                    return;

                // asignamos el valor obtenido del diccionario a la variable subject, casteandolo para que se adapte al tipo 'T'
                var subject = subjectObject as ISubject<T>;
                
                //En caso de que subject sea nulo significa que hay
                // un intento por pasar un valor no valido como eventId
                if(subject == null)
                    throw new InvalidOperationException("The message Type does not match with the given event ID");

                // de no ser nulo , significa que el evento existe, 
                // asi que notificamos a sus suscriptores y llamamos su método OnNext.
                subject.OnNext(a_message);
            }

            public IEventSetter Receive(object a_eventId)
            {
                return new EventSetter(a_eventId, this);
            }
            
            /// <summary>
            /// The first receive sets the message type for an id; a later receive with another T
            /// fails the cast.
            /// </summary>
            private Observable<T> InternalReceive<T>(object a_eventId)
            {
                if(m_isDisposed) throw new ObjectDisposedException("MessageBroker");
                
                object subject;
                if (m_subjects.TryGetValue(a_eventId, out subject) == false)
                {
                    subject = new DORROLIXSubject<T>();
                    m_subjects.Add(a_eventId, subject);
                }

                return (Observable<T>)subject;
            }

            /// <summary>
            /// Disposal is permanent: Publish is then ignored and Receive throws.
            /// </summary>
            public void Dispose()
            {
                //Esto significa un estado isDisposed del objeto que fue llamado con este metodo.
                m_isDisposed = true;
                foreach (var kv in m_subjects)
                {
                    // Every stored value is a DORROLIXSubject, so it can be cast to IDisposable.
                    ((IDisposable)kv.Value).Dispose();
                }
                m_subjects.Clear();
            }
            
            private class EventSetter : IEventSetter
            {
                private object m_eventId;
                private InternalBroker m_parent;

                public EventSetter(object a_eventId, InternalBroker a_parent)
                {
                    m_eventId = a_eventId;
                    m_parent = a_parent;
                }
                
                /// <summary>
                /// Adds a message for this specific event
                /// </summary>
                /// <typeparam name="T">Type of message.</typeparam>
                /// <returns>Subject of desired T message</returns>
                public Observable<T> WithMessage<T>()
                {
                    return m_parent.InternalReceive<T>(m_eventId);
                }
            }
        }
    }
}
