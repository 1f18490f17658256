/*
 * Property attribute that stores an enum Type, unchecked, in EnumType for a drawer to read.
 */
using System;
using UnityEngine;

namespace DORROLIX.Attributes
{
    public class EnumArrayAttribute : PropertyAttribute
    {
        public readonly Type EnumType;

        public EnumArrayAttribute(Type a_enumType)
        {
            EnumType = a_enumType;
        }
    }
}
