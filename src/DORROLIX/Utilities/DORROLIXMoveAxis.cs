/*
 * Serializable pair of keys that is read as a single axis value.
 */
using System;
using UnityEngine;

namespace DORROLIX.Utilities
{
	[Serializable]
	public class DORROLIXMoveAxis
	{
		public KeyCode Positive;
		public KeyCode Negative;

		public DORROLIXMoveAxis(KeyCode a_positive, KeyCode a_negative)
		{
			Positive = a_positive;
			Negative = a_negative;
		}

		/// <summary>
		/// Gives 1 when only Positive is held, -1 when only Negative is held, and 0 when both or
		/// neither are held; Input is polled on every conversion.
		/// </summary>
		public static implicit operator float(DORROLIXMoveAxis a_axis)
		{
			return (Input.GetKey(a_axis.Positive) ? 1f : 0f) - (Input.GetKey(a_axis.Negative) ? 1f : 0f);
		}
	}
}
