/*
 * Shows a shared reactive bool with two GameObjects, one active when it is true and the other when
 * it is false, and flips the bool when Toggle is called.
 */
using UnityEngine;
using UnityEngine.UI;
using DORROLIX.Reactive;

public class SoundToggle : MonoBehaviour
{
    [SerializeField] private GameObject m_onSprite;
    [SerializeField] private GameObject m_offSprite;
    [SerializeField] private DORROLIXReactiveBool m_toggleValue;

    void Start()
    {
        m_toggleValue.Subscribe(OnValueChanged);
        // Applies the current value right away, so the display is correct before any change
        // notification arrives.
        OnValueChanged(m_toggleValue.Value);
    }

    private void OnValueChanged(bool a_value)
    {
        if(a_value)
        {
            m_onSprite.SetActive(true);
            m_offSprite.SetActive(false);
        }
        else
        {
            m_onSprite.SetActive(false);
            m_offSprite.SetActive(true);
        }
    }

    public void Toggle()
    {
        m_toggleValue.Value = !m_toggleValue.Value;
    }
}
