/*
 * Scales a UI element between zero and a recorded scale, with separate eases, and raises an event
 * when each show or hide tween ends. Start records this object's scale and collapses the target
 * RectTransform to zero. After that, Show grows the target to the recorded scale and Hide shrinks
 * it back to zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class PowerupUIAnimation : MonoBehaviour
{
    [SerializeField] private UnityEvent m_onHideDone;
    [SerializeField] private UnityEvent m_onShowDone;

    [SerializeField] private RectTransform m_transform;
    private Vector3 m_startPosition;

    [SerializeField] private float m_animationMoveTime = 1.0f;
    [SerializeField] private float m_animationPauseTime = 1.0f;
    [SerializeField] private Ease m_inEase = Ease.OutElastic;
    [SerializeField] private Ease m_outEase = Ease.InElastic;
    private Vector3 m_startScale = Vector3.zero;
    private Vector3 m_endScale = Vector3.zero;

    private bool m_firstCall = true;

    // Start is called before the first frame update
    protected void Start()
    {
        m_startPosition = transform.position;
        m_startScale = transform.localScale;

        m_transform.localScale = m_endScale;
    }

    public void Hide()
    {
        Sequence animation = DOTween.Sequence();
        // Each call builds a new sequence, so overlapping Show and Hide calls each run their own
        // tween on the same scale.
        animation.Append(m_transform.DOScale(m_endScale, m_animationMoveTime)).SetEase(m_outEase, 0.0f).OnComplete(m_onHideDone.Invoke);
    }

    public void Show()
    {
        Sequence animation = DOTween.Sequence();
        animation.Append(m_transform.DOScale(m_startScale, m_animationMoveTime)).SetEase(m_inEase, 0.0f).OnComplete(m_onShowDone.Invoke);
    }
}
