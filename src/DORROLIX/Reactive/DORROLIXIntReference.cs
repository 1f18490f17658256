/*
 * Serializable int taken either inline or from a read-only int asset.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class DORROLIXIntReference : DORROLIXReadOnlyReference<int, DORROLIXReadOnlyInt> 
    {}
}
