/*
 * Applies health changes while loss is active, capping health at the maximum. After a change it
 * raises m_onHealthLoss if health fell and the game-over event at zero or below. While inactive,
 * it ignores changes of either sign.
 */
using DORROLIX.Reactive;
using UnityEngine;
using UnityEngine.Events;

public class Health : MonoBehaviour
{
    [SerializeField] private DORROLIXIntReference m_maxHealth;
    [SerializeField] private DORROLIXReactiveInt m_health;
    [SerializeField] private DORROLIXGameEvent m_onHealthLoss;
    [SerializeField] private UnityEvent m_gameOverEvent;

    private bool m_healthLossActive = true;

    public void OnHealthAdjust(DORROLIXReadOnlyInt a_healthAdjustValue)
    {
        if (!m_healthLossActive)
        {
            return;
        }

        int l_currentHealth = m_health.Value;

        int l_health = m_health.Value + a_healthAdjustValue.Value;
        // Only the top is capped. With max 3, health 2 plus 2 gives 3, and health 1 minus 3 gives
        // -2, which CheckHealth treats as game over.
        m_health.Value = l_health > m_maxHealth ? m_maxHealth.Value : l_health;

        if(l_currentHealth > m_health.Value)
        {
            m_onHealthLoss.OnNext();
        }
    
        CheckHealth();
    }

    private void CheckHealth()
    {
        if(m_health <= 0)
        {
            m_gameOverEvent.Invoke();
        }
    }

    public void SetHealthLossActive(bool a_active)
    {
        m_healthLossActive = a_active;
    }

}
