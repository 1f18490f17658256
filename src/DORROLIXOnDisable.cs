/*
 * Raises an inspector-assigned UnityEvent each time the component is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class DORROLIXOnDisable : MonoBehaviour
{
    [SerializeField] private UnityEvent m_onDisable;

    private void OnDisable()
    {
        m_onDisable.Invoke();
    }
}
