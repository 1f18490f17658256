/*
 * Turns touch swipes into deflections of ThrowItem objects and tracks up to four fingers by
 * fingerId. When a touch begins, it records the world-space start and saves every ThrowItem within
 * m_swipeDeflectRadius into that finger's list. While the finger moves it keeps saving items, and
 * once one frame's movement passes 20 pixels it fires m_onSwipe and circle-casts along the swipe.
 * It then deflects what the cast hits and the saved items still near the start, and ends that
 * finger's gesture. Each deflection spawns a pooled effect and hands the item to
 * m_itemDeflecterEmitter.
 */
using DORROLIX.Attributes;
using DORROLIX.Reactive;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Events;

public class Deflector : DORROLIXBindBehaviour
{

    [SerializeField] private LayerMask m_layerMask;

    [SerializeField] private ScriptablePoolManager m_scriptablePoolManager;
    [SerializeField] private PoolEnum m_deflectEffect;
    [SerializeField] private PoolEnum m_swipeEffect;
    [SerializeField] private UnityEvent m_onSwipe;

    [SerializeField, Implements("m_itemDeflecterEmitter", true)]
    protected UnityEngine.Object m_subscribible;
    /// <summary>
    /// Gets every deflected item in DeflectItem, which calls it without a null check, so it must be
    /// set before any deflection.
    /// </summary>
    protected Observer<ThrowItem> m_itemDeflecterEmitter;

    /// <summary>
    /// Saved items for each finger, indexed by fingerId 0 to 3. SwipeDuringCheck fills them, and
    /// DeflectSaved or the end of the touch empties them.
    /// </summary>
    List<ThrowItem>[] m_draggedItems = new List<ThrowItem>[4];
    /// <summary>
    /// World-space point where each finger's current gesture began; SwipeCheck casts from here.
    /// </summary>
    Vector2[] m_lastPosititon = new Vector2[4];

    Vector2 m_lastDrag = Vector2.zero;
    /// <summary>
    /// True from a touch's Began phase until its swipe fires, so one touch can fire at most one
    /// swipe.
    /// </summary>
    bool[] m_mouseDown = new bool[4];
    /// <summary>
    /// While false, Update ignores all input.
    /// </summary>
    bool m_inputEnabled = true;

    [SerializeField] private float m_requieredSwipeLength = 0.4f;
    /// <summary>
    /// Cast distance in world units, measured from the start point after it is pulled back.
    /// </summary>
    [SerializeField] private float m_swipeDeflectRange = 2f;

    /// <summary>
    /// Radius shared by the swipe cast and by the item collection during movement.
    /// </summary>
    [SerializeField] private float m_swipeDeflectRadius = 0.2f;

    /// <summary>
    /// A saved item is deflected only if it is closer than this to the pulled-back start point.
    /// </summary>
    [SerializeField] private float m_swipeSaveDeflectRange = 2f;

    /// <summary>
    /// Each of the four finger slots needs its list before Update indexes it by fingerId.
    /// </summary>
    void Start()
    {
        m_draggedItems[0] = new List<ThrowItem>();
        m_draggedItems[1] = new List<ThrowItem>();
        m_draggedItems[2] = new List<ThrowItem>();
        m_draggedItems[3] = new List<ThrowItem>();

        m_mouseDown[0] = false;
        m_mouseDown[1] = false;
        m_mouseDown[2] = false;
        m_mouseDown[3] = false;
        m_lastPosititon[0] = Vector2.zero;
        m_lastPosititon[1] = Vector2.zero;
        m_lastPosititon[2] = Vector2.zero;
        m_lastPosititon[3] = Vector2.zero;
        m_lastDrag = Vector2.zero;
    }

    void SpawnDeflectEffect(Vector2 a_posititon, Vector2 a_direction)
    {
        // The returned object is used without a check, so m_deflectEffect must be registered in
        // the pool manager.
        GameObject l_deflectEffect = m_scriptablePoolManager.GetObject(m_deflectEffect);
        l_deflectEffect.transform.up = a_direction;
        l_deflectEffect.transform.position = a_posititon;
        l_deflectEffect.SetActive(true);
    }

    void SpawnSwipeEffect(Vector2 a_posititon, Vector2 a_direction)
    {
        GameObject l_swipeEffect = m_scriptablePoolManager.GetObject(m_swipeEffect);
        l_swipeEffect.transform.up = a_direction;
        l_swipeEffect.transform.position = a_posititon;
        l_swipeEffect.SetActive(true);
    }

    /// <summary>
    /// Effect, deflection and emitter notification happen in this order for every deflected item.
    /// </summary>
    void DeflectItem(ThrowItem a_item, Vector2 a_direction)
    {
        SpawnDeflectEffect(a_item.transform.position, a_direction);
        a_item.Deflect(a_direction.normalized); //Could be Vector2, required to convert;
        m_itemDeflecterEmitter.OnNext(a_item);
    }

    void SwipeCheck(int a_index, Vector2 a_start, float a_radius, float a_length, Vector2 a_end)
    {
     
        // The direction is end minus start and is not normalized. It sets only the effect's
        // orientation and the cast direction, while a_length sets the cast distance.
        Vector2 l_direction = a_end - a_start;
        SpawnSwipeEffect(a_start, l_direction);
        // Moves the cast origin 0.15 units back against the swipe. Example: start (0,0) and end
        // (1,0) cast from (-0.15,0) over length 2, so the swept centre runs from x -0.15 to 1.85.
        a_start -= (l_direction.normalized * 0.15f);
        
        RaycastHit2D[] l_hits = Physics2D.CircleCastAll(a_start, a_radius, l_direction, a_length, m_layerMask);

        if(l_hits.Length > 0)
        {
            for(int index = 0; index <  l_hits.Length; index++)
            {
                ThrowItem l_item = l_hits[index].collider.gameObject.GetComponent<ThrowItem>();
                if(l_item != null)
                {
                    DeflectItem(l_item, l_direction);
                    // Dropping a cast hit from the saved list keeps DeflectSaved from deflecting
                    // it a second time.
                    RemoveSaved(a_index, l_item);
                }
            }
        }

        // Saved items are measured against the pulled-back start, not the original touch point.
        DeflectSaved(a_index, a_start, l_direction);
    }

    /// <summary>
    /// Deflects each saved item of this finger that lies within m_swipeSaveDeflectRange, then
    /// empties the list whether or not any item was in range. The Vector2 start becomes a Vector3
    /// with z 0, so the item's z also counts toward the distance.
    /// </summary>
    void DeflectSaved(int a_index, Vector3 a_swipePosition, Vector2 a_direction)
    {
        for(int index = 0; index < m_draggedItems[a_index].Count; index++)
        {
            if((a_swipePosition - m_draggedItems[a_index][index].transform.position).magnitude < m_swipeSaveDeflectRange)
            { 
                DeflectItem(m_draggedItems[a_index][index], a_direction.normalized);
            }
        }
        m_draggedItems[a_index].Clear();
    }

    void RemoveSaved(int a_index, ThrowItem a_item)
    {
        if(m_draggedItems[a_index].Contains(a_item))
        {
            m_draggedItems[a_index].Remove(a_item);
        }
    }

    /// <summary>
    /// Adds every ThrowItem that overlaps the circle to this finger's saved list and skips any
    /// already saved, so each item appears once. Saved items are deflected later only if the swipe
    /// fires.
    /// </summary>
    void SwipeDuringCheck(int a_index, Vector2 a_start, float a_radius)
    {
        Collider2D[] l_hits = Physics2D.OverlapCircleAll(a_start, a_radius, m_layerMask);

        if (l_hits.Length > 0)
        {
            for (int index = 0; index < l_hits.Length; index++)
            {
                ThrowItem l_item = l_hits[index].gameObject.GetComponent<ThrowItem>();
                if (l_item != null)
                {
                    if(!m_draggedItems[a_index].Contains(l_item))
                    {
                        m_draggedItems[a_index].Add(l_item);
                    }
                }
            }
        }
    }

    void Update()
    {
        if(!m_inputEnabled)
        {
            return;
        }

        #region Touch Input
        // Only touches are read. The finger id indexes the four-slot arrays, so the loop stops at
        // the first touch whose id is above 3.
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch l_touch = Input.touches[i];
                
                if(l_touch.fingerId > 3)
                {
                    break;
                }

                if (!m_mouseDown[l_touch.fingerId] && l_touch.phase == TouchPhase.Began)
                {
                    // Storing the world point in a Vector2 keeps only its x and y.
                    m_lastPosititon[l_touch.fingerId] = Camera.main.ScreenToWorldPoint(l_touch.position);
                    m_mouseDown[l_touch.fingerId] = true;
                    SwipeDuringCheck(l_touch.fingerId, m_lastPosititon[l_touch.fingerId], m_swipeDeflectRadius);
                }

                else if (m_mouseDown[l_touch.fingerId] && l_touch.phase == TouchPhase.Moved)
                {
                    Vector2 l_end = Camera.main.ScreenToWorldPoint(l_touch.position);
                    SwipeDuringCheck(l_touch.fingerId, l_end, m_swipeDeflectRadius);
                    // deltaPosition is the movement since the previous frame in pixels, so a swipe
                    // fires on speed per frame rather than on total distance. A finger moving 25
                    // pixels in one frame fires; one moving 10 pixels per frame never does.
                    if (l_touch.deltaPosition.magnitude > 20.0f)
                    {
                        m_onSwipe.Invoke();

                        m_lastDrag = l_end - m_lastPosititon[l_touch.fingerId];

                        SwipeCheck(l_touch.fingerId, m_lastPosititon[l_touch.fingerId], m_swipeDeflectRadius, m_swipeDeflectRange, l_end);

                        // Ends the gesture so later Moved frames of this touch fire no second
                        // swipe. The saved list was already emptied by DeflectSaved.
                        m_mouseDown[l_touch.fingerId] = false;
                    }

                }

                else if (l_touch.phase == TouchPhase.Ended || l_touch.phase == TouchPhase.Canceled)
                {
                    // A finger lifted (or a touch cancelled) without a fast enough move drops its
                    // saved items undeflected.
                    m_draggedItems[l_touch.fingerId].Clear();
                    m_mouseDown[l_touch.fingerId] = false;
                }
            }
        }
        #endregion
    }
}
