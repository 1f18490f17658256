/*
 * Serializable double taken either inline or from a read-only double asset.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class DORROLIXDoubleReference : DORROLIXReadOnlyReference<double, DORROLIXReadOnlyDouble> 
    {}
}
