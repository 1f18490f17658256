/*
 * Serializable string taken either inline or from a read-only string asset.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{
    [System.Serializable]
    public class DORROLIXStringReference : DORROLIXReadOnlyReference<string, DORROLIXReadOnlyString> {}
}
