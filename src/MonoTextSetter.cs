/*
 * Writes a value to a TextMeshPro label between a fixed prefix and a fixed suffix.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MonoTextSetter : MonoBehaviour
{
    [SerializeField] private TMP_Text m_text;
    /// <summary>
    /// Prefix and suffix default to empty, so the label shows the bare value; for example, prefix
    /// "x" with value 3 shows "x3".
    /// </summary>
    [SerializeField] private string m_Before = string.Empty;
    [SerializeField] private string m_After = string.Empty;

    public void SetText(int a_value)
    {
        SetText(a_value.ToString());
    }

    public void SetText(float a_value)
    {
        SetText(a_value.ToString());
    }

    public void SetText(string a_value)
    {
        m_text.text = m_Before + a_value + m_After;
    }
}
