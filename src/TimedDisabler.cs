using UnityEngine;

/// <summary>
/// Deactivates its object m_time seconds after each enable.
/// </summary>
public class TimedDisabler : MonoBehaviour
{
    [SerializeField] private float m_time = 1.0f;
    private float m_timer;

    private void OnEnable()
    {
        m_timer = 0.0f;
    }

    private void Update()
    {
        m_timer += Time.deltaTime;
        if (m_timer >= m_time)
        {
            gameObject.SetActive(false);
        }
    }
}
