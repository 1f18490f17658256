/*
 * Tints an image by an integer's share of a read-only maximum: 0 gives the end color, and the
 * maximum gives the start color.
 */
using DORROLIX.Reactive;
using UnityEngine;
using UnityEngine.UI;

public class ColorLerper : MonoBehaviour
{
    [SerializeField] private Image m_image;
    [SerializeField] private Color m_startColor;
    [SerializeField] private Color m_endColor;
    [SerializeField] private DORROLIXReadOnlyInt m_max;
    
    public void Lerp(int a_value)
    {
        m_image.color = Color.Lerp(m_endColor, m_startColor, a_value / (float)(int)m_max);
    }
}
