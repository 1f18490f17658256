/*
 * Compares a passed integer with a referenced value and raises exactly one of three events: lower,
 * higher or same.
 */
using UnityEngine;
using DORROLIX.Reactive;
using UnityEngine.Events;

public class ReactiveIntChecker : MonoBehaviour
{
    [SerializeField] private DORROLIXIntReference m_checkValue;
    [SerializeField] private UnityEvent m_onLower;
    [SerializeField] private UnityEvent m_onHigher;
    [SerializeField] private UnityEvent m_onSame;

    public void CheckValue(int a_value)
    {
        // Example: with a check value of 5, input 3 raises the lower event and input 5 raises the
        // same event.
        if (a_value < m_checkValue.Value)
        {
            m_onLower.Invoke();
            return;
        }
        
        if (a_value > m_checkValue.Value)
        {
            m_onHigher.Invoke();
            return;
        }

        m_onSame.Invoke();
    }
}
