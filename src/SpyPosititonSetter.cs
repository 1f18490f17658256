/*
 * At start, places a world-space transform at the point that the main camera maps from a UI
 * RectTransform's computed screen position, with the depth fixed at 3.
 */
using UnityEngine;

public class SpyPosititonSetter : MonoBehaviour
{
    [SerializeField] private RectTransform m_spy;
    [SerializeField] private Transform m_transform;
    [SerializeField] private Canvas m_canvas;

    void Start()
    {
        m_transform.position = GetWorldPosititon(m_spy, 3.0f);
    }

    public Vector3 GetWorldPosititon(RectTransform a_rectRransform, float a_z)
    {
        Rect rect = RectTransformToScreenSpace(a_rectRransform);

        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector2(rect.x, rect.y));
        worldPoint.z = 3.0f;

        return worldPoint;
    }



    public static Rect RectTransformToScreenSpace(RectTransform a_transform)
    {
        // The size is the rect size multiplied by the lossy scale; the corner adds
        // anchoredPosition to the world x and subtracts it from the world y.
        Vector2 size = Vector2.Scale(a_transform.rect.size, a_transform.lossyScale);

        float x = a_transform.position.x + a_transform.anchoredPosition.x;
        float y = a_transform.position.y - a_transform.anchoredPosition.y;

        return new Rect(x, y, size.x, size.y);
    }
}
