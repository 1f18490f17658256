/*
 * Drives two reactive floats, move speed and drop rate, from animation curves sampled against play
 * time. OnGameStart resets both timers and takes each curve's last key time as its end. Update
 * advances the timers only while playing, clamps them at that end and publishes the sampled
 * values. Pausing sets the speed to zero, and unpausing restores the curve value at the current
 * time.
 */
using UnityEngine;

public class Progression : MonoBehaviour
{
    [SerializeField] private AnimationCurve m_moveSpeedCurve;
    [SerializeField] private DORROLIX.Reactive.DORROLIXReactiveFloat m_moveSpeed;
    [SerializeField] private DORROLIX.Reactive.DORROLIXGameEvent m_onCapReached;

    [SerializeField] private AnimationCurve m_moveDropRateCurve;
    [SerializeField] private DORROLIX.Reactive.DORROLIXReactiveFloat m_droprate;

    private float m_speedTimer = 0.0f;
    private float m_speedTime;

    private float m_droprateTimer = 0.0f;
    private float m_droprateTime;

    private bool m_isPlaying;

    public void OnGameStart()
    {
        m_isPlaying = true;
        m_speedTimer = 0.0f;
        // The last key's time marks the end of the curve, so each curve needs at least one key.
        m_speedTime = m_moveSpeedCurve.keys[m_moveSpeedCurve.length - 1].time;

        m_droprateTimer = 0.0f;
        m_droprateTime = m_moveDropRateCurve.keys[m_moveDropRateCurve.length - 1].time;
    }

    public void OnPause()
    {
        m_isPlaying = false;
        m_moveSpeed.Value = 0.0f;
    }

    public void OnUnPause()
    {
        m_moveSpeed.Value = m_moveSpeedCurve.Evaluate(m_speedTimer);
        m_isPlaying = true;
    }

    public void OnGameOver()
    {
        m_isPlaying = false;
    }
    
    public void OnGameContinue()
    {
        m_isPlaying = true;
    }

    private void Update()
    {
        if (!m_isPlaying)
            return;

        if (m_speedTimer < m_speedTime)
        {
            m_speedTimer += Time.deltaTime;
            // The clamp lets the last frame sample exactly at the curve's end; for example, an end
            // of 60 with timer 59.99 plus 0.02 gives 60.
            m_speedTimer = Mathf.Min(m_speedTimer, m_speedTime);

            m_moveSpeed.Value = m_moveSpeedCurve.Evaluate(m_speedTimer);

            if (m_speedTimer >= m_speedTime)
            {
                // Fires once, because after the clamp the outer check stays false until
                // OnGameStart resets the timer.
                m_onCapReached.OnNext();
            }
        }
        
        if (m_droprateTimer < m_droprateTime)
        {
            m_droprateTimer += Time.deltaTime;
            m_droprateTimer = Mathf.Min(m_droprateTimer, m_droprateTime);

            m_droprate.Value = m_moveDropRateCurve.Evaluate(m_droprateTimer);
        }
    }
}
