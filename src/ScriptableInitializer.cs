/*
 * Calls Initialize on each listed asset in list order during Start, so an asset that relies on
 * another must come after it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptableInitializer : MonoBehaviour
{
    [SerializeField] private List<ScriptableInitializeable> m_toInit;

    void Start()
    {
        for (int i = 0, n = m_toInit.Count; i < n; i++)
        {
            m_toInit[i].Initialize();
        }
    }
}
