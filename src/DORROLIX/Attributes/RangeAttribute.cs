/*
 * Unity property attribute that stores a float minimum and maximum as given; nothing checks that
 * the minimum is below the maximum.
 */
using UnityEngine;

namespace DORROLIX.Attributes
{
    public class RangeAttribute : PropertyAttribute
    {
        public float Min;
        public float Max;

        public RangeAttribute(float a_min, float a_max)
        {
            Min = a_min;
            Max = a_max;
        }
    }
}
