/*
 * Resets the shared reactive values when a run starts or resumes, then raises m_onGamePlay. A new
 * game zeroes ad watches and score and sets health 3 and speed 5. Continuing restores only health
 * and keeps score and speed. OnGameOver does nothing.
 */
using DORROLIX.Reactive;
using UnityEngine;
using UnityEngine.Events;

public class Game : MonoBehaviour
{
    [SerializeField] private DORROLIXReactiveFloat m_moveSpeed;
    [SerializeField] private DORROLIXReactiveInt m_score;
    [SerializeField] private DORROLIXReactiveInt m_health;
    [SerializeField] private DORROLIXReactiveInt m_adWatchCount;

    [SerializeField] private UnityEvent m_onGamePlay;

    public void OnGameStart()
    {
        m_adWatchCount.Value = 0;
        m_score.Value = 0;
        m_health.Value = 3;
        m_moveSpeed.Value = 5f;
        m_onGamePlay.Invoke();
    }

    public void OnContinuePlaying()
    {
        m_health.Value = 3;
        m_onGamePlay.Invoke();
    }


    public void OnGameOver()
    {

    }


}
