/*
 * Shows hit points as an image fill. Each OnHit takes one point, ignores the item passed, and sets
 * fillAmount to hp over max, so 7 of 10 gives 0.7.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    
    [SerializeField] private Image m_fillerImage;
    [SerializeField] private int m_hp = 10;
    [SerializeField] private int m_maxHP = 10;

    public void OnHit(ThrowItem a_item)
    {
        m_hp--;
        UpdateBar();
    }

    public void UpdateBar()
    {
        float l_fill = (float)m_hp / (float)m_maxHP;
        m_fillerImage.fillAmount = l_fill;

    }

}
