/*
 * Per-item settings read through getters: how much health changes when an item lands or is
 * deflected, and whether each case changes health at all. Amounts and flags are separate fields,
 * so an amount can be nonzero while its flag is off.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HealthAffectData", menuName = "Drop Items/HealthAffectData")]
public class HealthAffectData : ScriptableObject
{
    [SerializeField] private int m_healthAffectOnLand;
    [SerializeField] private int m_healthAffectOnDeflect;
    [SerializeField] private bool m_affectsHealthOnLand;
    [SerializeField] private bool m_affectsHealthOnDeflect;

    public int HealthAffectOnLand()
    {
        return m_healthAffectOnLand;
    }

    public int HealthAffectOnDeflect()
    {
        return m_healthAffectOnDeflect;
    }

    public bool AffectsHealthOnLand()
    {
        return m_affectsHealthOnLand;
    }

    public bool AffectsHealthOnDeflect()
    {
        return m_affectsHealthOnDeflect;
    }
}
