/*
 * Repeatable Unity property attribute that holds either a type or a field name. Depending on which
 * constructor runs, it also holds an autobind flag or the name of a field to inject.
 */
using System;
using UnityEngine;

namespace DORROLIX.Attributes
{
    [AttributeUsage(AttributeTargets.Field
                    | AttributeTargets.Property,
        AllowMultiple = true)]
    public sealed class ImplementsAttribute : PropertyAttribute
    {
        public readonly string FieldName;
        /// <summary>
        /// Only the string-and-bool constructor sets this; with any other constructor it stays
        /// false.
        /// </summary>
        public readonly bool   Autobind;
        public readonly Type   GivenType;
        /// <summary>
        /// Stays null unless one of the two constructors that take an inject field string is used.
        /// </summary>
        public readonly string InjectField;

        public ImplementsAttribute(Type a_givenType)
        {
            GivenType = a_givenType;
        }

        public ImplementsAttribute(string a_fieldName, bool a_autoBind)
        {
            FieldName = a_fieldName;
            Autobind  = a_autoBind;
        }

        public ImplementsAttribute(Type a_givenType, string a_injectField)
        {
            GivenType   = a_givenType;
            InjectField = a_injectField;
        }

        public ImplementsAttribute(string a_fieldName, string a_injectField)
        {
            FieldName   = a_fieldName;
            InjectField = a_injectField;
        }
    }
}
