/*
 * Adds its object's Transform to a Transform collection asset when enabled.
 */
using UnityEngine;

namespace DORROLIX.Reactive
{

    [System.Serializable]
    [RequireComponent(typeof(Transform))]
    public class DORROLIXTransformItem : DORROLIXItemBase<Transform, DORROLIXTransformCollection>
    {

    }
}
