/*
 * Unity property attribute that can be applied several times to one field or property and carries
 * either a type or a field name; the other one stays null.
 */
using System;
using UnityEngine;

namespace DORROLIX.Attributes
{
	[AttributeUsage
		(AttributeTargets.Field
		 | AttributeTargets.Property,
			AllowMultiple = true)]
	public class BindTo : PropertyAttribute
	{
		public readonly string FieldName;
		public readonly Type   GivenType;

		public BindTo(Type a_givenType)
		{
			GivenType = a_givenType;
		}

		public BindTo(string a_fieldName)
		{
			FieldName = a_fieldName;
		}
	}
}
