/*
 * Runs two powerup effects on each unpaused frame. A slowdown sets Time.timeScale from m_timeCurve
 * over m_slowdownTime unscaled seconds and publishes the fraction left. Score multipliers stack in
 * a list and expire separately; the largest active value becomes the multiplier, with its
 * remaining fraction. ClearPowerups restores normal time, multiplier 1 and fractions of -0.01.
 */
using DORROLIX.Reactive;
using System.Collections.Generic;
using UnityEngine;

public class PowerupManager : MonoBehaviour
{
    //*************** SCORE MULTIPLIER *******************//
    [SerializeField] private DORROLIXReactiveFloat m_scoreMultiplier;
    /// <summary>
    /// Each entry counts down on its own, and several can be active at once.
    /// </summary>
    public List<PowerupValue> m_scorePowerup = new List<PowerupValue>();

    //*************** SLOW DOWN *******************//
    [SerializeField] private float m_slowdownTime = 0.5f;
    private float m_slowdownTimer = 0f;
    private bool m_slowdownActive = false;
    [SerializeField] private AnimationCurve m_timeCurve;
    [SerializeField] private AnimationCurve m_inTimeCurve;
    [SerializeField] private AnimationCurve m_outTimeCurve;

    [SerializeField] private DORROLIXReactiveFloat m_slowDownFraction;
    [SerializeField] private DORROLIXReactiveFloat m_multiplierFraction;

    private bool m_isPaused = false;

    public void OnPause()
    {
        m_isPaused = true;
    }

    public void OnUnPause()
    {
        m_isPaused = false;
    }

    public void ClearPowerups()
    {
        m_scorePowerup.Clear();
        m_slowDownFraction.Value = -0.01f;
        m_scoreMultiplier.Value = 1f;
        m_multiplierFraction.Value = -0.01f;
        m_isPaused = false;

        m_slowdownActive = false;
        // An interrupted slowdown would otherwise keep the curve's last time scale, since
        // SlowdownUpdate restores 1 only on completion.
        Time.timeScale = 1f;
        m_slowdownTimer = 0;
    }

    void Start()
    {
        m_isPaused = false;
        m_scoreMultiplier.Value = 1f;
    }

    public void OnScoreMultiplier(ScoreMultiplierData a_multiplierData)
    {
        PowerupValue l_powerupValue = new PowerupValue();
        l_powerupValue.Construct(a_multiplierData.Time, a_multiplierData.Multiplier);
        m_scorePowerup.Add(l_powerupValue);
    }

    /// <summary>
    /// Restarts the slowdown from the curve's start even while one is running, so a second pickup
    /// extends it rather than stacking.
    /// </summary>
    public void SlowDownPowerup()
    {
        m_slowDownFraction.Value = 1.0f;
        m_slowdownActive = true;
        m_slowdownTimer = 0f;
    }

    void SlowdownUpdate()
    {
        if (m_slowdownActive)
        {
            // Unscaled time is needed because this method itself lowers timeScale; scaled time
            // would stretch the slowdown.
            m_slowdownTimer += Time.unscaledDeltaTime;

            float l_fraction = m_slowdownTimer / m_slowdownTime;
            // Example: m_slowdownTime 0.5 and a timer of 0.2 give fraction 0.4, which publishes
            // 0.6 and sets timeScale to m_timeCurve at 0.4.
            m_slowDownFraction.Value = 1f - Mathf.Min(l_fraction, 1f);

            if (l_fraction >= 1f)
            {
                m_slowdownActive = false;
                Time.timeScale = 1.0f;
            }
            else
            {
                Time.timeScale = m_timeCurve.Evaluate(l_fraction);
            }
        }
    }

    void ScoreUpdate()
    {
        if(m_scorePowerup.Count == 0)
        {
            return;
        }

        float l_multiplier = 1.0f;
        float l_fraction = 1f;

        // Walks backwards so RemoveAt does not shift entries not yet visited.
        for(int i = m_scorePowerup.Count - 1; i >= 0; i--)
        {
            m_scorePowerup[i].Update();
            if(m_scorePowerup[i].IsDone)
            {
                m_scorePowerup.RemoveAt(i);
                continue;
            }
            // Only values above 1 can win, and on a tie the later-added entry found first stays.
            // Example: 2x at 0.25 done and 3x at 0.5 done give multiplier 3 and publish 0.5.
            if(m_scorePowerup[i].Value > l_multiplier)
            {
                l_fraction = m_scorePowerup[i].GetDoneFraction();
                l_multiplier = m_scorePowerup[i].Value;
            }
        }

        // When the last entry expires, multiplier 1 and fraction 1 publish 0 remaining, and the
        // next frame returns early.
        m_scoreMultiplier.Value = l_multiplier;
        m_multiplierFraction.Value = 1f - l_fraction;
    }

    void Update()
    {
        if(m_isPaused)
        {
            return;
        }

        SlowdownUpdate();
        ScoreUpdate();
    }
}
