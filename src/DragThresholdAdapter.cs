/*
 * Scales the event system's drag threshold by screen density at start, and never lowers it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragThresholdAdapter : MonoBehaviour
{
    private void Start()
    {
        int def = EventSystem.current.pixelDragThreshold;
        EventSystem.current.pixelDragThreshold = Mathf.Max(def, (int)(def * Screen.dpi / 160f));
    }
}
