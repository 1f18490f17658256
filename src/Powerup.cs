/*
 * Defines powerups driven by OnStart and a per-frame Update. TimedPowerup counts unscaled seconds,
 * so slowed time does not lengthen it, and sets IsDone once its timer reaches m_time. Construct
 * must run first. PowerupValue adds a carried number.
 */
using System;
using UnityEngine;

public abstract class Powerup
{
    public abstract void OnStart();

    public abstract void Update();
}

public abstract class TimedPowerup : Powerup
{
    protected float m_time;
    protected float m_timer;
    public bool IsDone;

    public void Construct(float a_time)
    {
        m_time = a_time;
        m_timer = 0;
        IsDone = false;
    }

    public override void OnStart()
    {
        m_timer = 0f;
    }

    public float GetDoneFraction()
    {
        // Example: 1.5 seconds into a 6-second powerup gives 0.25.
        return m_timer / m_time;
    }

    public override void Update()
    {
        m_timer += Time.unscaledDeltaTime;
        if (m_timer >= m_time)
        {
            IsDone = true;
        }
    }
}

[Serializable]
public class PowerupValue : TimedPowerup
{
    public float Value;

    public void Construct(float a_time, float a_value)
    {
        base.Construct(a_time);
        Value = a_value;
    }
}
