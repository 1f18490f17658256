/*
 * Extends a generic mono pool for ThrowItems spawned at a position. It stamps each item with this
 * pool's ScriptableEnum and tracks the items currently out. DisableAllActive destroys and
 * deactivates every tracked item, and the OnDisable override drops an item from tracking when the
 * base pool reports it disabled.
 */
using DORROLIX.Reactive.Pooling;
using System.Collections.Generic;
using UnityEngine;
using ThrowItemEvent = DORROLIX.Reactive.DORROLIXGameEvent<ThrowItem>;

public class ThrowitemPool : DORROLIXMonoPool<ThrowItem, Vector3>
{
    private ScriptableEnum m_enum;
    private List<ThrowItem> m_activeItems = new List<ThrowItem>();

    public void SetEnum(ScriptableEnum a_enum)
    {
        m_enum = a_enum;
    }

    protected override void Spawn(ThrowItem a_instance, Vector3 a_posititon)
    {
        a_instance.Construct(a_posititon, m_enum);
        m_activeItems.Add(a_instance);
    }

    public void DisableAllActive()
    {
        // Walking from the end keeps removals during the loop from skipping entries, and Clear
        // empties whatever remains.
        for(int index = m_activeItems.Count - 1; index >= 0; index--)
        {
            m_activeItems[index].Destroy();
            m_activeItems[index].gameObject.SetActive(false);
        }
        m_activeItems.Clear();
    }

    protected override void OnDisable(ThrowItem a_instance)
    {
        m_activeItems.Remove(a_instance);
        base.OnDisable(a_instance);
    }

}
