/*
 * Counts frame time toward a target duration and raises events on start, pause, stop and
 * completion. Update adds time only while the timer runs; reaching the target stops it and fires
 * the done event once.
 */
using UnityEngine;
using UnityEngine.Events;

public class MonoTimer : MonoBehaviour
{
    [SerializeField] private float m_time;
    private float m_timer;
    private bool m_isRunning;

    [SerializeField] private UnityEvent m_onStart;
    [SerializeField] private UnityEvent m_onStop;
    [SerializeField] private UnityEvent m_onPause;
    [SerializeField] private UnityEvent m_onDone;

    public void StartTimer()
    {
        StartTimer(m_time);
    }

    public void StartTimer(float a_time)
    {
        m_isRunning = true;
        // A passed duration replaces the stored one, so later starts without an argument reuse it.
        m_time = a_time;
        m_timer = 0.0f;
        m_onStart.Invoke();
    }

    public void Continue()
    {
        // Resumes without resetting elapsed time and raises no event.
        m_isRunning = true;
    }

    public void PauseTimer()
    {
        m_isRunning = false;
        m_onPause.Invoke();
    }
    
    public void StopTimer()
    {
        m_isRunning = false;
        m_timer = 0.0f;

        m_onStop.Invoke();
    }

    private void Update()
    {
        if(m_isRunning)
        {
            m_timer += Time.deltaTime;
            if (m_timer >= m_time)
            {
                m_isRunning = false;
                m_onDone.Invoke();
            }
        }
    }
}
