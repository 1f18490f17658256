/*
 * Catches thrown items that enter its trigger. It disables each one, publishes it on a wall-hit
 * event and then runs the item's own wall-hit listeners, and it ignores objects without an item
 * component.
 */
using UnityEngine;
using DORROLIX.Reactive;

public class RoomWallCatcher : MonoBehaviour
{
    [SerializeField] private ThrowItemEvent m_onItemHitWall;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        ThrowItem item = collision.gameObject.GetComponent<ThrowItem>();
        if (item != null)
        {
            item.gameObject.SetActive(false);
            m_onItemHitWall.OnNext(item);
            item.HitWall();
        }
    }
}
