/*
 * Tints a SpriteRenderer with a random color from a list each time the object is enabled; the
 * integer Random.Range excludes its upper bound, so indices stay below Count.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSpriteColorOnEnable : MonoBehaviour
{
    [SerializeField] private List<Color> m_colors;
    [SerializeField] private SpriteRenderer m_sprite;

    public void OnEnable()
    {
        int index = Random.Range(0, m_colors.Count);
        m_sprite.color = m_colors[index];
    }
}
