/*
 * Serializable long taken either inline or from a read-only long asset.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class DORROLIXLongReference : DORROLIXReadOnlyReference<long, DORROLIXReadOnlyLong> 
    {}
}
