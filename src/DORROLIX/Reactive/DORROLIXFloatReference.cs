/*
 * Serializable float taken either inline or from a read-only float asset.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class DORROLIXFloatReference : DORROLIXReadOnlyReference<float, DORROLIXReadOnlyFloat> 
    {}
}
