/*
 * Fades an Image's alpha between a start and an end value in an endless loop while the component
 * is enabled. One DOTween sequence is built on the first enable, rewound and paused on disable,
 * replayed on later enables and killed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BlinkAnimation : MonoBehaviour
{
    [SerializeField] private Image m_image;
    [SerializeField] private float m_interval = 0.2f;
    [SerializeField] private float m_startAlpha;
    [SerializeField] private float m_endAlpha = 1.0f;
    
    private Sequence sequence;

    private void OnEnable()
    {
        Color l_color = m_image.color;
        l_color.a = m_startAlpha;
        m_image.color = l_color;

        if (sequence != null)
        {
            sequence.Play();
            return;
        }

        sequence = DOTween.Sequence().SetRecyclable(true).SetAutoKill(false).SetLoops(-1).Append(m_image.DOFade(m_endAlpha, m_interval)).Append(m_image.DOFade(m_startAlpha, m_interval));
    }

    private void OnDisable()
    {
        // Restart(true) rewinds to the start alpha before the pause, so the next enable plays from
        // the beginning.
        sequence.Restart(true);
        sequence.Pause();
    }

    private void OnDestroy()
    {
        // Auto-kill is off, so the sequence is killed here rather than outliving its image.
        if (sequence != null)
        {
            sequence.Kill();
        }
    }
}
