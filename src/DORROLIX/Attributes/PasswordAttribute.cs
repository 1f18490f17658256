/*
 * Unity property attribute that takes no arguments and carries no data; it only marks a field.
 */
using UnityEngine;

namespace DORROLIX.Attributes
{
    public class PasswordAttribute : PropertyAttribute
    {
        public PasswordAttribute()
        {
        }
    }
}
