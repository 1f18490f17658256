/*
 * Raises an inspector-assigned UnityEvent once, in the component's Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnStart : MonoBehaviour
{
    [SerializeField] private UnityEvent m_onStart;

    private void Start()
    {
        m_onStart.Invoke();
    }
}
