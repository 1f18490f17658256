/*
 * Parameterless event asset. Anything raised through OnNext or OnCompleted goes straight to one
 * in-memory subject, which delivers it to the observers and callbacks subscribed through this same
 * asset.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "E_{name}", menuName = "Asset Variable/Event/Void")]
    public class DORROLIXGameEvent : DORROLIXGameEventBase, ISubject
    {
        private readonly DORROLIXSubject m_subject = new DORROLIXSubject();

        public void OnNext() => m_subject.OnNext();
        public void OnCompleted() => m_subject.OnCompleted();
        public System.IDisposable Subscribe(Observer a_listener) => m_subject.Subscribe(a_listener);
        public System.IDisposable Subscribe(System.Action a_callback) => m_subject.Subscribe(a_callback);
    }
}
