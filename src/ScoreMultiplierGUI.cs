/*
 * Shows the score multiplier as text: the text is cleared at or below 1 and otherwise shows a
 * sprite tag followed by the multiplier.
 */
using TMPro;
using UnityEngine;
using DORROLIX.Reactive;

public class ScoreMultiplierGUI : MonoBehaviour
{
    [SerializeField] private DORROLIXReactiveFloat m_scoreMultiplier;
    [SerializeField] private TMP_Text m_text;

    private void Start()
    {
        m_scoreMultiplier.Subscribe(OnValueChanged);

        m_text.text = string.Empty;
    }

    private void OnValueChanged(float a_value)
    {
        Debug.Log(a_value);
        if (a_value <= 1.0f)
            m_text.text = string.Empty;
        else
            m_text.text = "<sprite=0>POINTS x" + ((int)a_value).ToString();
    }
}
