/*
 * Moves an item that falls and spins until it is deflected, after which it travels in a set
 * direction at the deflect speed. Construct resets position, random angle, spin and direction, so
 * a reused instance starts fresh. Deflect, Land and Destroy place a pooled effect object at the
 * item's position when a pool manager is set, and deflect, land and wall hits raise their events.
 * Code can attach listeners through the Add methods.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DORROLIX.Reactive;

public class ThrowItem : MonoBehaviour
{
    [SerializeField] private DORROLIXReactiveFloat m_moveSpeed;
    [SerializeField] private DORROLIXFloatReference m_deflectMoveSpeed;
    [SerializeField] private float m_speedMultiplier = 1.0f;
    private float m_rotationSpeed;
    private float m_minRotationSpeed = -180.0f;
    private float m_maxRotationSpeed = 180.0f;
    private Vector3 m_direction = Vector3.down;
    private bool m_isDeflected = false;

    [SerializeField] private UnityEvent m_onDeflect;
    [SerializeField] private UnityEvent m_onLand;
    [SerializeField] private UnityEvent m_onWallHit;

    [SerializeField] private ScriptablePoolManager m_poolManager;
    [SerializeField] private PoolEnum m_destroyEffect;

    public TimedDisabler TimedDisabler;

    public ScriptableEnum ItemType;

    public void AddOnDeflect(UnityAction a_action)
    {
        m_onDeflect.AddListener(a_action);
    }

    public void AddOnLand(UnityAction a_action)
    {
        m_onLand.AddListener(a_action);
    }

    public void AddOnWallHit(UnityAction a_action)
    {
        m_onWallHit.AddListener(a_action);
    }

    public void Construct(Vector3 a_posititon, ScriptableEnum a_type)
    {
        ItemType = a_type;

        // The angle is a random 0 to 360 degrees about z, and the spin is a random -180 to 180
        // degrees per second.
        transform.eulerAngles = new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(0.0f, 360.0f));

        transform.position = a_posititon;
        m_rotationSpeed = UnityEngine.Random.Range(m_minRotationSpeed, m_maxRotationSpeed);

        // Direction and the deflect flag are reset here because a reused instance may still carry
        // an earlier deflection.
        m_direction = Vector3.down;
        m_isDeflected = false;
    }

    public void HitWall()
    {
        m_onWallHit.Invoke();
    }

    public void Land()
    {
        m_onLand.Invoke();
        if (m_poolManager != null)
        {
            GameObject go = m_poolManager.GetObject(m_destroyEffect);
            go.transform.position = transform.position;
            go.SetActive(true);
        }
    }

    public void Destroy()
    {
        if (m_poolManager != null)
        {
            GameObject go = m_poolManager.GetObject(m_destroyEffect);
            go.transform.position = transform.position;
            go.SetActive(true);
        }
    }

    public void OnDisable()
    {
    }

    public void Deflect(Vector3 a_direction)
    {
        if (m_poolManager != null)
        {
            GameObject go = m_poolManager.GetObject(m_destroyEffect);
            go.transform.position = transform.position;
            go.SetActive(true);
        }

        m_onDeflect.Invoke();
        m_isDeflected = true;
        m_direction = a_direction;
    }

    public void Update()
    {
        if(m_isDeflected)
        {
            // Pointing up opposite the direction and then translating along local down moves the
            // item along the deflect direction and stops its spin.
            transform.up = -m_direction;
            transform.Translate(-Vector3.up * m_deflectMoveSpeed.Value * Time.deltaTime);
        }
        else
        {
            transform.Rotate(new Vector3(0.0f, 0.0f, Time.deltaTime * m_rotationSpeed));
            // The falling speed is the shared move speed times this item's multiplier; when the
            // shared speed is zero, falling stops but spinning goes on.
            transform.position += m_direction * (m_moveSpeed.Value * m_speedMultiplier) * Time.deltaTime;
        }
    }
}
