/*
 * Sets a SpriteRenderer to a random sprite from a list each time the object is enabled; the
 * integer Random.Range excludes its upper bound, so indices stay below Count.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSpriteOnEnable : MonoBehaviour
{
    [SerializeField] private List<Sprite> m_sprites;
    [SerializeField] private SpriteRenderer m_setSprite;

    public void OnEnable()
    {
        int index = Random.Range(0, m_sprites.Count);
        m_setSprite.sprite = m_sprites[index];
    }
}
