/*
 * Raises an event when a passed float reaches a threshold: at or above it when the above flag is
 * set, otherwise at or below it. Equality triggers in both modes.
 */
using UnityEngine;
using UnityEngine.Events;

public class ReactiveFloatChecker : MonoBehaviour
{
    [SerializeField] private float m_value;
    [SerializeField] private bool m_CheckAbove;
    [SerializeField] private UnityEvent m_onTriggered;

    public void Check(float a_value)
    {
        if (m_CheckAbove)
        {
            if (a_value >= m_value)
                m_onTriggered.Invoke();
            return;
        }

        if (a_value <= m_value)
            m_onTriggered.Invoke();
    }
}
