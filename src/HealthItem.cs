/*
 * Compares an incoming value with m_checkValue and invokes exactly one of three events. With
 * m_checkValue 2, a value of 1 fires lower, 3 fires higher and 2 fires same.
 */
using DORROLIX.Reactive;
using UnityEngine;
using UnityEngine.Events;

public class HealthItem : MonoBehaviour
{
    [SerializeField] private int m_checkValue;
    [SerializeField] private UnityEvent m_onValueLower;
    [SerializeField] private UnityEvent m_onValueHigher;
    [SerializeField] private UnityEvent m_onValueSame;

    public void OnValueChanged(int a_value)
    {
        if(a_value < m_checkValue)
        {
            m_onValueLower.Invoke();
        }

        if(a_value > m_checkValue)
        {
            m_onValueHigher.Invoke();
        }

        if (a_value == m_checkValue)
        {
            m_onValueSame.Invoke();
        }
    }
}
